// Stands in for Plugin.MediaManager's player.
using MediaManager.Notifications;
using MediaManager.Playback;
using MediaManager.Volume;

namespace MediaManager
{
    public interface IMediaManager : IPlaybackManager
    {
        INotificationManager Notification { get; }

        IVolumeManager Volume { get; }
    }
}
