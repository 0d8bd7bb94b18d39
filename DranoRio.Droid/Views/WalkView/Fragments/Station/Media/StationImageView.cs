using Android.OS;
using Android.Runtime;
using Android.Views;
using DranoRio.Droid.Presenter.Attributes;
using DranoRio.Droid.Utils.Listeners;
using DranoRio.Utils.Extensions;
using DranoRio.ViewModels.WalkView.Fragments.Station.Media;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace DranoRio.Droid.Views.WalkView.Fragments.Station.Media
{
    /// <summary>
    /// The station's images in full, one page each, nested in StationView's station_content. It
    /// opens at the image the view model was given; the caption of the image shown can be hidden.
    /// </summary>
    [Register("StationImageView")]
    [MvxNestedFragmentPresentation(null, Resource.Id.station_content, false, Resource.Animation.enter_from_right, Resource.Animation.exit_to_right, int.MinValue, int.MinValue, int.MinValue, typeof(StationView), false, null, "", MvxPopBackStack.Self)]
    public class StationImageView : BaseFragment<StationImageViewModel>
    {
        protected override string Title => "TabImages".Localize("", "StationViewModel");

        protected override int FragmentId => Resource.Layout.fragment_station_images;

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            var pages = view.FindViewById<MvxRecyclerView>(Resource.Id.station_images);
            PagePositionListener.AttachTo(pages, ViewModel.PositionChangedCommand);
            pages.ScrollToPosition(ViewModel.Position);
        }
    }
}
