// Stands in for Plugin.MediaManager's platform player: a device without decoding. It keeps the
// current item, the state and the position (which runs on the clock while playing) and raises the
// player's events; the duration is unknown (zero) as nothing is decoded.
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using MediaManager.Library;
using MediaManager.Media;
using MediaManager.Notifications;
using MediaManager.Playback;
using MediaManager.Player;
using MediaManager.Volume;

namespace MediaManager
{
    public class MediaManagerImplementation : IMediaManager
    {
        private readonly Stopwatch _clock = new Stopwatch();
        private TimeSpan _startPosition;
        private IMediaItem _current;

        public event StateChangedEventHandler StateChanged;

        /// <summary>
        /// Raised here only by SeekTo, whereas Plugin.MediaManager also raises it again and again
        /// while an item plays.
        /// </summary>
        public event PositionChangedEventHandler PositionChanged;

        public event MediaItemFailedEventHandler MediaItemFailed;

        public event MediaItemChangedEventHandler MediaItemChanged;

        public INotificationManager Notification { get; } = new NotificationManager();

        public IVolumeManager Volume { get; } = new VolumeManager();

        public MediaPlayerState State { get; private set; } = MediaPlayerState.Stopped;

        public TimeSpan Duration => TimeSpan.Zero;

        /// <summary>
        /// With no duration and no end of the item, this keeps growing while playing, so RepeatMode
        /// never comes into play, whereas the real player stops at the media's end.
        /// </summary>
        public TimeSpan Position => _startPosition + _clock.Elapsed;

        public RepeatMode RepeatMode { get; set; }

        public Task<IMediaItem> Play(IMediaItem mediaItem)
        {
            _current = mediaItem;
            _clock.Reset();
            _startPosition = TimeSpan.Zero;
            MediaItemChanged?.Invoke(this, new MediaItemEventArgs(mediaItem));
            if (string.IsNullOrEmpty(mediaItem?.MediaUri))
            {
                SetState(MediaPlayerState.Failed);
                MediaItemFailed?.Invoke(this, new MediaItemFailedEventArgs(mediaItem, null, "No media address"));
                return Task.FromResult(mediaItem);
            }
            _clock.Start();
            SetState(MediaPlayerState.Playing);
            return Task.FromResult(mediaItem);
        }

        public Task Play()
        {
            if (_current != null && State != MediaPlayerState.Playing)
            {
                _clock.Start();
                SetState(MediaPlayerState.Playing);
            }
            return Task.CompletedTask;
        }

        public Task Pause()
        {
            if (State == MediaPlayerState.Playing)
            {
                _clock.Stop();
                SetState(MediaPlayerState.Paused);
            }
            return Task.CompletedTask;
        }

        public Task SeekTo(TimeSpan position)
        {
            _startPosition = position;
            if (_clock.IsRunning)
            {
                _clock.Restart();
            }
            else
            {
                _clock.Reset();
            }
            PositionChanged?.Invoke(this, new PositionChangedEventArgs(Position));
            return Task.CompletedTask;
        }

        public Task Stop()
        {
            _clock.Reset();
            _startPosition = TimeSpan.Zero;
            if (State != MediaPlayerState.Stopped)
            {
                SetState(MediaPlayerState.Stopped);
            }
            return Task.CompletedTask;
        }

        private void SetState(MediaPlayerState state)
        {
            State = state;
            StateChanged?.Invoke(this, new StateChangedEventArgs(state));
        }
    }
}
