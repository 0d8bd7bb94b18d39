/*
 * Records each banner it builds in Built, in order. When BuildNothing is set, BuildAndShow returns
 * null instead, so tests can check the service's handling of a missing banner.
 */
using System.Collections.Generic;
using FenbeFen.Plugin.Notifications;
using FenbeFen.Plugin.Notifications.Base;
using FenbeFen.Plugin.Notifications.Enums;

namespace DranoRio.Tests.Notifications
{
    /// <summary>BaseNotificationService whose banners are recorded, hashed as the notifications plugin's are.</summary>
    public class FakeNotificationService : BaseNotificationService
    {
        public List<FakeNotification> Built { get; } = new List<FakeNotification>();

        public bool BuildNothing { get; set; }

        protected override INotification BuildAndShow(string title, string subtitle, Styles style, Service service, bool canUserDismiss, int duration, Position position, Container container)
        {
            if (BuildNothing)
            {
                return null;
            }

            // Title and subtitle are joined before hashing. So ("AB", null) and ("A", "B") both
            // hash the string "AB", and the service treats them as the same content.
            var banner = new FakeNotification($"{title}{subtitle}".GetHashCode(), service, container);
            Built.Add(banner);
            return banner;
        }
    }
}
