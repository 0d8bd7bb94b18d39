/*
 * Shows the walk's view models one by one through the fixture's ViewPresenter and reads each
 * result from ShownViews. Each shown view carries the shown view that holds it (Host) and its
 * frame (ContainerId). A walk is started first, since the pages read it. The order of Show calls
 * matters: each page is placed inside what was shown before. Later pages in a frame push earlier
 * ones, and everything nested in them, out of ShownViews.
 */
using System.Linq;
using System.Threading.Tasks;
using DranoRio.Droid;
using DranoRio.Droid.Presenter;
using DranoRio.Tests.Core;
using DranoRio.ViewModels.Controls;
using DranoRio.ViewModels.Web;
using DranoRio.ViewModels.WalkView;
using DranoRio.ViewModels.WalkView.Fragments;
using DranoRio.ViewModels.WalkView.Fragments.Station;
using DranoRio.ViewModels.WalkView.Fragments.Station.Media;
using DranoRio.ViewModels.WalkView.Fragments.Target;
using MvvmCross;
using MvvmCross.IoC;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.ViewModels;
using Xunit;

namespace DranoRio.Tests.Screens
{
    /// <summary>
    /// The walk's pages are shown where their presentation attributes put them: the station's
    /// media pages nested in the station, the image strip in the information page, the audio
    /// player over the page it plays on.
    /// </summary>
    [Collection("App")]
    public class WalkPresenterTests
    {
        /// <summary>
        /// Kept from the shared "App" collection fixture; the walk is started on it.
        /// </summary>
        private readonly AppFixture _app;
        /// <summary>
        /// The fixture's presenter, so ShownViews is the fixture's list rather than one made for
        /// this class.
        /// </summary>
        private readonly ViewPresenter _presenter;

        public WalkPresenterTests(AppFixture app)
        {
            _app = app;
            _presenter = app.Views.Presenter;
        }

        /// <summary>
        /// Builds the view model with the container, asserts that Show reported success, and takes
        /// the last ShownViews entry as the view just shown.
        /// </summary>
        private async Task<MvxShownView> Show<TViewModel>() where TViewModel : class, IMvxViewModel
        {
            Assert.True(await _presenter.Show(new MvxViewModelRequest(Mvx.IoCProvider.IoCConstruct<TViewModel>())));
            return _presenter.ShownViews.Last();
        }

        [Fact]
        public async Task Walk_pages_are_shown_in_the_frames_their_attributes_name()
        {
            // The pages read the walk that is on.
            await Jobs.WalkRun.StartAsync(_app, 12);
            var walk = await Show<FragmentViewModel>();
            var pager = await Show<StationPagerViewModel>();
            var station = await Show<StationViewModel>();
            var information = await Show<StationInformationViewModel>();
            var slider = await Show<ImageSliderViewModel>();
            var audio = await Show<StationAudioViewModel>();
            // Each assert compares (expected host, expected frame) with the view's (Host,
            // ContainerId). The pager sits in the walk frame, the station in the pager's
            // content_frame, and so on down to the slider in the information page.
            Assert.Equal((walk, Resource.Id.walk_content_frame), (pager.Host, pager.ContainerId));
            Assert.Equal((pager, Resource.Id.content_frame), (station.Host, station.ContainerId));
            Assert.Equal((station, Resource.Id.station_content), (information.Host, information.ContainerId));
            Assert.Equal((information, Resource.Id.image_slider), (slider.Host, slider.ContainerId));
            // Audio uses the same station_content frame as information, yet information is still
            // shown, as the next line checks.
            Assert.Equal((station, Resource.Id.station_content), (audio.Host, audio.ContainerId));
            Assert.Contains(information, _presenter.ShownViews);

            // Showing the image page removes the information page, its nested slider and the audio
            // player.
            await Show<StationImageViewModel>();
            Assert.DoesNotContain(_presenter.ShownViews, v => v == information || v == slider || v == audio);
            await Show<StationVideoViewModel>();
            var video = await Show<WebClientViewModel>();
            // After the video page and its web client, that web client is the only shown view
            // whose host is the station.
            Assert.Equal(video, Assert.Single(_presenter.ShownViews, v => v.Host == station));

            var select = await Show<SelectTargetViewModel>();
            var list = await Show<TargetListViewModel>();
            var map = await Show<TargetMapViewModel>();
            var language = await Show<LanguageSelectorViewModel>();
            // The target selection goes into the walk page's content_frame, the same frame id the
            // pager used for the station.
            Assert.Equal((walk, Resource.Id.content_frame), (select.Host, select.ContainerId));
            // Both target pages sit in the selection's ViewPager.
            Assert.Equal((select, Resource.Id.ViewPager, select, Resource.Id.ViewPager), (list.Host, list.ContainerId, map.Host, map.ContainerId));
            // Only the host is checked for the language selector.
            Assert.Equal(walk, language.Host);
            // By the end the station pager is no longer in ShownViews.
            Assert.DoesNotContain(pager, _presenter.ShownViews);
        }
    }
}
