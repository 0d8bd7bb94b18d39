// Stands in for Plugin.MediaManager's system notification control.
namespace MediaManager.Notifications
{
    public interface INotificationManager
    {
        bool Enabled { get; set; }

        bool ShowNavigationControls { get; set; }

        bool ShowPlayPauseControls { get; set; }

        void UpdateNotification();
    }
}
