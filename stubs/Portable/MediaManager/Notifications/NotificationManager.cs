// Stands in for Plugin.MediaManager's system notification: there is no notification shade here,
// so it keeps its flags only.
namespace MediaManager.Notifications
{
    public class NotificationManager : INotificationManager
    {
        public bool Enabled { get; set; }

        public bool ShowNavigationControls { get; set; }

        public bool ShowPlayPauseControls { get; set; }

        public void UpdateNotification()
        {
        }
    }
}
