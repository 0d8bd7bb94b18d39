using Android.Runtime;
using DranoRio.Droid.Presenter.Attributes;
using DranoRio.Utils.Extensions;
using DranoRio.ViewModels.WalkView.Fragments.Station.Media;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace DranoRio.Droid.Views.WalkView.Fragments.Station.Media
{
    /// <summary>
    /// The station's videos, nested in StationView's station_content: which one of how many, and
    /// the way to play it, which opens it in the web client in the same place.
    /// </summary>
    [Register("StationVideoView")]
    [MvxNestedFragmentPresentation(null, Resource.Id.station_content, false, Resource.Animation.enter_from_right, Resource.Animation.exit_to_right, int.MinValue, int.MinValue, int.MinValue, typeof(StationView), false, null, "", MvxPopBackStack.Self)]
    public class StationVideoView : BaseFragment<StationVideoViewModel>
    {
        protected override string Title => "TabVideo".Localize("", "StationViewVideo");

        protected override int FragmentId => Resource.Layout.fragment_station_video;
    }
}
