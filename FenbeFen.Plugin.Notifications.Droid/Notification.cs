/*
 * Wraps a Material Snackbar as a notification handle, so callers can check whether it is showing,
 * compare it with another handle by its banner, and dismiss it.
 */
using FenbeFen.Plugin.Notifications.Base;
using FenbeFen.Plugin.Notifications.Enums;
using Google.Android.Material.Snackbar;

namespace FenbeFen.Plugin.Notifications.Droid
{
    public class Notification : BaseNotification
    {
        protected Snackbar Banner { get; private set; }

        public Notification(Snackbar banner) : this(banner, 0, Service.ALL, Container.VIEWMODEL)
        {}

        public Notification(Snackbar banner, int hash, Service service, Container visibleIn)
        {
            Banner = banner;
            ServiceType = service;
            VisibleIn = visibleIn;
            ContentHash = hash;
        }

        public override bool IsShown => Banner.IsShown;

        /// <summary>
        /// Equality is by the wrapped Snackbar: any other kind of INotification, or null, is
        /// compared against a null banner.
        /// </summary>
        public override bool IsEqual(INotification compare) => Banner.Equals((compare as Notification)?.Banner);

        public override void Dismiss()
        {
            if (Banner.IsShownOrQueued)
            {
                Banner.Dismiss();
            }
        }
    }
}
