/*
 * A banner double that stays shown from creation until the test sets Shown to false or calls
 * Dismiss. Only Dismiss sets Dismissed, so the tests can tell a banner that closed itself from one
 * the service closed. IsEqual compares by reference, so only the same instance counts as equal.
 */
using FenbeFen.Plugin.Notifications;
using FenbeFen.Plugin.Notifications.Base;
using FenbeFen.Plugin.Notifications.Enums;

namespace DranoRio.Tests.Notifications
{
    /// <summary>A banner that is shown until dismissed or closed by the test.</summary>
    public class FakeNotification : BaseNotification
    {
        public FakeNotification(int hash, Service service, Container visibleIn)
        {
            ContentHash = hash;
            ServiceType = service;
            VisibleIn = visibleIn;
        }

        public bool Shown { get; set; } = true;

        public bool Dismissed { get; private set; }

        public override bool IsShown => Shown;

        public override bool IsEqual(INotification compare) => ReferenceEquals(this, compare);

        public override void Dismiss()
        {
            Dismissed = true;
            Shown = false;
        }
    }
}
