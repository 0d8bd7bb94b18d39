using Android.OS;
using Android.Runtime;
using Android.Views;
using DranoRio.Droid.Presenter.Attributes;
using DranoRio.Droid.Utils.Listeners;
using DranoRio.Droid.Views.WalkView.Fragments.Station.Media;
using DranoRio.ViewModels.Controls;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace DranoRio.Droid.Views.Controls
{
    /// <summary>
    /// The image strip of the station information, nested in its image_slider container: one
    /// image a page, and a tap opens the images tab at the image shown.
    /// </summary>
    [Register("ImageSliderView")]
    [MvxNestedFragmentPresentation(null, Resource.Id.image_slider, false, int.MinValue, int.MinValue, int.MinValue, int.MinValue, int.MinValue, typeof(StationInformationView), false, null, "", MvxPopBackStack.Self)]
    public class ImageSliderView : BaseFragment<ImageSliderViewModel>
    {
        protected override string Title => string.Empty;

        protected override int FragmentId => Resource.Layout.view_image_slider;

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            var pages = view.FindViewById<MvxRecyclerView>(Resource.Id.slider_list);
            PagePositionListener.AttachTo(pages, ViewModel.PositionChangedCommand);
        }
    }
}
