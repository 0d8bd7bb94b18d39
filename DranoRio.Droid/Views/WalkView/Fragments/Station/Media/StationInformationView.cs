using Android.OS;
using Android.Runtime;
using DranoRio.Droid.Presenter.Attributes;
using DranoRio.Utils.Extensions;
using DranoRio.ViewModels.WalkView.Fragments.Station.Media;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace DranoRio.Droid.Views.WalkView.Fragments.Station.Media
{
    /// <summary>
    /// The station's default page, nested in StationView's station_content: its text, a way to
    /// navigate there, and the image strip, which is a nested view of its own.
    /// </summary>
    [Register("StationInformationView")]
    [MvxNestedFragmentPresentation(null, Resource.Id.station_content, false, Resource.Animation.enter_from_right, Resource.Animation.exit_to_right, int.MinValue, int.MinValue, int.MinValue, typeof(StationView), false, null, "", MvxPopBackStack.Self)]
    public class StationInformationView : BaseFragment<StationInformationViewModel>
    {
        protected override string Title => "TabInformation".Localize("", "StationViewModel");

        protected override int FragmentId => Resource.Layout.fragment_station_information;

        /// <summary>
        /// The image strip is shown once this page exists to hold it, and only for a station with
        /// images. After recreation it is restored with the page.
        /// </summary>
        public override async void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);

            if (savedInstanceState == null && ViewModel.Target.Station.Translation.Media.Images.Count > 0)
                await ViewModel.ShowImageSliderCommand.ExecuteAsync();
        }
    }
}
