/*
 * Drives the running app through the shared fixture and checks three things. A tile on the start
 * screen brings the search activity to the top, and closing its view model brings back the
 * activity that was below it. A launch link of either form reaches the scanner as the same web
 * link carrying the link's query. Text lookup builds its key from the parts it is given, or falls
 * back to the name.
 */
using System.Linq;
using System.Threading.Tasks;
using DranoRio.Droid.Views.Search;
using DranoRio.Utils.Extensions;
using DranoRio.ViewModels.Main;
using DranoRio.ViewModels.Search;
using MvvmCross;
using MvvmCross.Navigation;
using Xunit;

namespace DranoRio.Tests.Core
{
    [Collection("App")]
    public class AppTests
    {
        private readonly AppFixture _app;

        public AppTests(AppFixture app)
        {
            _app = app;
        }

        /// <summary>
        /// An activity shown is the activity on top, with its view model, until it is closed.
        /// </summary>
        [Fact]
        public async Task The_search_tile_puts_the_search_on_top_until_it_is_closed()
        {
            var below = _app.TopActivity;
            // Only views shown after this count are waited for, so a search view model left in the
            // record by an earlier test cannot satisfy the wait.
            var since = _app.Views.Shown.Count;
            await (await _app.Views.StartScreen()).NavigateExploreCommand.ExecuteAsync("Park");
            var search = await _app.Views.WaitFor<ListSearchViewModel>(since);

            Assert.Same(search, Assert.IsType<ListSearchView>(_app.TopActivity).ViewModel);
            await Mvx.IoCProvider.Resolve<IMvxNavigationService>().Close(search);
            Assert.Same(below, _app.TopActivity);
        }

        [Theory]
        [InlineData("dradenex://open?walk=12")]
        [InlineData("https://www.city-tours.example/app/open?walk=12")]
        public async Task A_link_launch_opens_the_scanner_with_the_links_query(string link)
        {
            // App start shows the start view model first, so the first recorded view is the one
            // that handles launches.
            var start = (StartViewModel)_app.Views.Shown.First();

            start.LaunchCommand.Execute(link);
            // The launch completes through LaunchTask, which is awaited before the last recorded
            // view is read.
            await start.LaunchTask.Task;

            var scanner = Assert.IsType<ScannerViewModel>(_app.Views.Shown.Last());
            Assert.Equal("https://www.tourguide.example/app/open?walk=12", scanner.InitMetaValue);
        }

        /// <summary>
        /// Rows two and three give the same text, so a part counts whether it is passed as
        /// containing or as source; a key that is not found returns the name itself.
        /// </summary>
        [Theory]
        [InlineData("Cancel", "", "", "Abbrechen")]
        [InlineData("NoConnectionTitle", "", "NetworkService", "Keine Internetverbindung")]
        [InlineData("NoConnectionTitle", "NetworkService", "", "Keine Internetverbindung")]
        [InlineData("NoSuchText", "", "StartViewModel", "NoSuchText")]
        public void Localize_reads_the_key_joined_from_its_parts_or_falls_back_to_the_name(string name, string containing, string source, string text)
        {
            Assert.Equal(text, name.Localize(containing, source));
        }

        [Fact]
        public void Localize_fills_in_the_format_arguments()
        {
            // The "2 km" argument fills the placeholder in the NavigateViewModel text.
            Assert.Equal("Entfernung: 2 km", "DistanceAccessibility".Localize("", "NavigateViewModel", "2 km"));
        }
    }
}
