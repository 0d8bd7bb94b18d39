using System;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using DranoRio.Droid.Presenter.Attributes;
using DranoRio.Framework.Messages;
using DranoRio.Utils.Extensions;
using DranoRio.ViewModels.WalkView.Fragments.Station.Media;
using MvvmCross;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Plugin.Messenger;

namespace DranoRio.Droid.Views.WalkView.Fragments.Station.Media
{
    /// <summary>
    /// The audio player, nested in StationView's station_content on top of the page shown, which
    /// it leaves in place: audio is never the station's selected tab.
    /// </summary>
    [Register("StationAudioView")]
    [MvxNestedFragmentPresentation(null, Resource.Id.station_content, true, Resource.Animation.enter_from_right, Resource.Animation.exit_to_right, int.MinValue, int.MinValue, int.MinValue, typeof(StationView), false, null, "", MvxPopBackStack.Self)]
    public class StationAudioView : BaseFragment<StationAudioViewModel>
    {
        private Button CloseButton { get; set; }

        protected override string Title => "TabAudio".Localize("", "StationViewModel");

        protected override int FragmentId => Resource.Layout.fragment_station_audio;

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            CloseButton = view.FindViewById<Button>(Resource.Id.audio_close);
        }

        public override void OnResume()
        {
            base.OnResume();
            CloseButton.Click += OnClose;
        }

        public override void OnPause()
        {
            base.OnPause();
            CloseButton.Click -= OnClose;
        }

        /// <summary>
        /// Once the player is closed, Close asks StationView to select again the tab that was
        /// shown under it. The handler is async void to match the event.
        /// </summary>
        private async void OnClose(object sender, EventArgs e)
        {
            await ViewModel.CloseCommand.ExecuteAsync();
            Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new StationViewChangeRequestMessage(this, Enums.StationViewTabBarItem.Close));
        }
    }
}
