// Stands in for Plugin.MediaManager's playback control.
using System;
using System.Threading.Tasks;
using MediaManager.Library;
using MediaManager.Player;

namespace MediaManager.Playback
{
    public interface IPlaybackManager
    {
        event StateChangedEventHandler StateChanged;

        event PositionChangedEventHandler PositionChanged;

        event MediaItemFailedEventHandler MediaItemFailed;

        event MediaItemChangedEventHandler MediaItemChanged;

        MediaPlayerState State { get; }

        TimeSpan Duration { get; }

        TimeSpan Position { get; }

        RepeatMode RepeatMode { get; set; }

        Task<IMediaItem> Play(IMediaItem mediaItem);

        Task Play();

        Task Pause();

        Task SeekTo(TimeSpan position);

        Task Stop();
    }
}
