/*
 * Builds the search view models through the IoC container and passes them to the fixture's
 * Views.PlacesOf. That returns a lookup from a view type to the place the presenter gave it. As
 * the assertions read it, a place is the host view's name and a container id joined by a colon.
 * ":0" marks an activity, "Host:0" a dialog over that host, and "Host:frame id" a fragment in that
 * frame. Dialogs are placed over the activity on top, so the order of the view model list decides
 * their hosts.
 */
using System.Linq;
using System.Threading.Tasks;
using DranoRio.Droid;
using DranoRio.Droid.Views.Search;
using DranoRio.Droid.Views.Search.Filter;
using DranoRio.Droid.Views.Search.List;
using DranoRio.Droid.Views.Search.Preview;
using DranoRio.Tests.Core;
using DranoRio.ViewModels.Search;
using DranoRio.ViewModels.Search.Filter;
using DranoRio.ViewModels.Search.List;
using DranoRio.ViewModels.Search.Preview;
using MvvmCross;
using MvvmCross.ViewModels;
using Xunit;

namespace DranoRio.Tests.Screens
{
    /// <summary>
    /// Shares the AppFixture with the other "App" collection tests; the constructor keeps it for
    /// its Views.
    /// </summary>
    [Collection("App")]
    public class SearchScreenTests
    {
        private readonly AppFixture _app;

        public SearchScreenTests(AppFixture app)
        {
            _app = app;
        }

        /// <summary>
        /// Each search screen is shown for its view model where its attributes put it: activities on
        /// their own, tabs in the pager of the search host, dialogs over the activity on top.
        /// </summary>
        [Fact]
        public async Task The_presenter_shows_each_search_screen_where_its_attributes_say()
        {
            // Each dialog follows the activity it should cover: WalkPreview after Scanner,
            // SearchFilter after MapSearch, both previews after ListSearch and its tabs.
            var placeOf = await _app.Views.PlacesOf(new[] { typeof(ScannerViewModel), typeof(WalkPreviewViewModel), typeof(MapSearchViewModel), typeof(SearchFilterViewModel),
                typeof(ListSearchViewModel), typeof(ExploreViewModel), typeof(FavouriteViewModel), typeof(HistoryViewModel), typeof(StationPreviewViewModel), typeof(WalkListPreviewViewModel) }
                .Select(viewModel => (IMvxViewModel)Mvx.IoCProvider.IoCConstruct(viewModel)).ToArray());

            // An activity has no host and container 0.
            Assert.Equal(":0", placeOf(typeof(ScannerView)));
            Assert.Equal("ScannerView:0", placeOf(typeof(WalkPreviewView)));
            Assert.Equal("MapSearchView:0", placeOf(typeof(SearchFilterView)));
            Assert.Equal(":0", placeOf(typeof(ListSearchView)));
            foreach (var tab in new[] { typeof(ExploreView), typeof(FavouriteView), typeof(HistoryView) })
            {
                // All three tabs go into the search pager, whose id comes from the generated
                // Resource class.
                Assert.Equal("ListSearchView:" + Resource.Id.ViewPager_Search, placeOf(tab));
            }
            Assert.Equal("ListSearchView:0", placeOf(typeof(StationPreviewView)));
            Assert.Equal("ListSearchView:0", placeOf(typeof(WalkListPreviewView)));
        }
    }
}
