/*
 * Runs an audio player screen over the shared IMediaManager. Prepare(IMediaItem) stores the
 * station's item, and the parameterless Prepare sets up the notification and repeat mode and
 * subscribes five event handlers. Those handlers turn player events into property change
 * notifications. Every bound property reads live from the manager each time rather than caching a
 * value. The item is written to the bundle as JSON so that a recreated view model can still start
 * it.
 */
using DranoRio.Framework.Messages;
using DranoRio.Utils.Extensions;
using MediaManager;
using MediaManager.Library;
using MediaManager.Media;
using MediaManager.Playback;
using MediaManager.Player;
using MediaManager.Volume;
using MvvmCross.Commands;
using MvvmCross.IoC;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using System;

namespace DranoRio.ViewModels.WalkView.Fragments.Station.Media
{
    /// <summary>
    /// Audio player screen bound to the shared media manager; its handlers are attached in Prepare
    /// and removed in ViewDestroy once the view is finishing.
    /// </summary>
    public class StationAudioViewModel : BaseViewModel, IMvxViewModel<IMediaItem>
    {
        /// <summary>
        /// The same manager instance handles playback, volume and the notification, so changes made
        /// here affect that shared player.
        /// </summary>
        public readonly IMediaManager MediaManager;
        public readonly IMvxMessenger MessengerService;
        /// <summary>
        /// Only MediaStateChanged reads this; while it is true, state changes stop re-raising
        /// Duration. Nothing in this class sets it.
        /// </summary>
        public bool IsUserCurrentlySeeking { get; set; }
        /// <summary>
        /// Passed to Play only when the player is stopped, so it starts playback the first time;
        /// otherwise PlayPause resumes whatever is loaded.
        /// </summary>
        public IMediaItem MediaItemToPlay;

        public StationAudioViewModel(IMediaManager mediaManager, IMvxMessenger messenger)
        {
            this.MediaManager = mediaManager;
            MessengerService = messenger;
        }
        public override void Prepare()
        {
            base.Prepare();
            this.MediaManager.Notification.Enabled = true;
            this.MediaManager.Notification.ShowNavigationControls = false;
            this.MediaManager.Notification.ShowPlayPauseControls = true;
            // Each handler is wrapped in a new delegate here and removed in ViewDestroy with
            // another new delegate; removal still works because C# delegate equality compares
            // target and method.
            this.MediaManager.StateChanged += new StateChangedEventHandler(MediaStateChanged);
            this.MediaManager.PositionChanged += new PositionChangedEventHandler(MediaPositionChanged);
            this.MediaManager.MediaItemFailed += new MediaItemFailedEventHandler(MediaItemFailed);
            this.MediaManager.MediaItemChanged += new MediaItemChangedEventHandler(MediaItemChanged);
            this.MediaManager.Volume.VolumeChanged += new VolumeChangedEventHandler(VolumeChanged);
            // With no repeat, the station's audio plays once and then stops, and the next play
            // command hands MediaItemToPlay over again.
            this.MediaManager.RepeatMode = RepeatMode.None;
        }

        public void Prepare(IMediaItem mediaItem)
        {
            this.MediaItemToPlay = mediaItem;
        }

        #region -- Public properties --

        /// <summary>
        /// Whole seconds for a slider; Convert.ToInt32 rounds to nearest, so a 185.6 s track gives
        /// 186.
        /// </summary>
        public int Duration => Convert.ToInt32(MediaManager.Duration.TotalSeconds);
        public bool IsBuffering => MediaManager.IsBuffering();
        public int Position
        {
            get => Convert.ToInt32(MediaManager.Position.TotalSeconds);
            // Setting the position from the view seeks, for example 75 seeks to 00:01:15.
            set => MediaManager.SeekTo(TimeSpan.FromSeconds(value));
        }
        public bool IsPlaying => MediaManager.IsPlaying();
        public bool IsMuted => MediaManager.Volume.Muted;

        // A stopped player is handed the station's item to play; otherwise play and pause toggle.
        public IMvxAsyncCommand PlayPauseCommand => new MvxAsyncCommand(async () =>
            await (MediaManager.State == MediaPlayerState.Stopped ? MediaManager.Play(MediaItemToPlay) : MediaManager.PlayPause()));
        /// <summary>
        /// Only flips the flag; the VolumeChanged handler then raises IsMuted.
        /// </summary>
        public MvxCommand ToggleVolumeCommand => new MvxCommand(() => { MediaManager.Volume.Muted = !MediaManager.Volume.Muted; });
        public IMvxAsyncCommand StopCommand => new MvxAsyncCommand(async () => await MediaManager.Stop());
        /// <summary>
        /// Stops first so audio does not keep playing after the screen closes.
        /// </summary>
        public override IMvxAsyncCommand CloseCommand => new MvxAsyncCommand(async () =>
        {
            await MediaManager.Stop();
            await NavigationService.Close(this);
        });
        #endregion

        #region -- Privates --

        /// <summary>
        /// A new item changes duration, position and state together, so every binding is refreshed.
        /// </summary>
        private void MediaItemChanged(object sender, MediaItemEventArgs e)
        {
            RaiseAllPropertiesChanged();
        }
        private void MediaPositionChanged(object sender, PositionChangedEventArgs e)
        {
            RaisePropertyChanged(() => Position);
        }

        private void MediaStateChanged(object sender, StateChangedEventArgs e)
        {
            RaisePropertyChanged(() => IsPlaying);
            RaisePropertyChanged(() => IsBuffering);

            // Leaves Duration alone while the user drags the slider.
            if (!IsUserCurrentlySeeking)
            {
                RaisePropertyChanged(() => Duration);
            }
        }
        /// <summary>
        /// Only informs the user with localized texts from the Audio section; the player state is
        /// not changed here.
        /// </summary>
        private void MediaItemFailed(object sender, MediaItemFailedEventArgs e)
        {
            NotificationService.Show(
            "NoConnectionTitle".Localize("", "Audio"),
            "FailureBody".Localize("", "Audio"));
        }

        private void VolumeChanged(object sender, VolumeChangedEventArgs e)
        {
            RaisePropertyChanged(() => IsMuted);
        }

        #endregion

        #region -- Overrides --

        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);
            // The "media" key must match the one read in ReloadFromBundle.
            bundle.Data["media"] = JsonConvert.SerializeObject(MediaItemToPlay);
        }

        protected override void ReloadFromBundle(IMvxBundle state)
        {
            base.ReloadFromBundle(state);
            // Deserialized as the concrete MediaItem because Json.NET cannot create an instance of
            // the IMediaItem interface.
            MediaItemToPlay = JsonConvert.DeserializeObject<MediaItem>(state.Data["media"]);
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            // Stops on every destroy, including recreates, so playback never outlives the view.
            this.MediaManager.Stop();
            // What Prepare set up is undone only when the view is finishing, as Prepare does not
            // run again for a view model kept across a recreate.
            if (viewFinishing)
            {
                this.MediaManager.Notification.Enabled = false;
                this.MediaManager.Notification.UpdateNotification();
                this.MediaManager.StateChanged -= new StateChangedEventHandler(MediaStateChanged);
                this.MediaManager.PositionChanged -= new PositionChangedEventHandler(MediaPositionChanged);
                this.MediaManager.MediaItemFailed -= new MediaItemFailedEventHandler(MediaItemFailed);
                this.MediaManager.MediaItemChanged -= new MediaItemChangedEventHandler(MediaItemChanged);
                this.MediaManager.Volume.VolumeChanged -= new VolumeChangedEventHandler(VolumeChanged);
            }
            // Base cleanup runs after the player is stopped and, when finishing, after the
            // handlers are removed.
            base.ViewDestroy(viewFinishing);
        }
        #endregion
    }
}
