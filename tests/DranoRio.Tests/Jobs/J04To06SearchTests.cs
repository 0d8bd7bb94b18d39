/*
 * Opens the explore list from the start screen with a search term and checks the walks returned by
 * the test server, the no-result and no-connection banners, the category and language filters, and
 * the map search by position. Explore resets the branding to the default and waits until the
 * list's first load finishes. Filter changes go through the filter view model, and for languages
 * through the real Android filter view driven by a click and console input; stored filter settings
 * are reset in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Acr.Settings;
using Android.Widget;
using DranoRio.Droid;
using DranoRio.Droid.Views.Search.Filter;
using DranoRio.Enumeration.Attributes;
using DranoRio.Enumeration.Extensions;
using DranoRio.Models.Entities.Walks;
using DranoRio.Services.Interfaces.Remote;
using DranoRio.Tests.Core;
using DranoRio.Utils.Extensions;
using DranoRio.ViewModels.Main;
using DranoRio.ViewModels.Search;
using DranoRio.ViewModels.Search.Filter;
using DranoRio.ViewModels.Search.List;
using MvvmCross;
using Xamarin.Essentials;
using Xunit;

namespace DranoRio.Tests.Jobs
{
    [Collection("App")]
    public class J04To06SearchTests
    {
        private readonly AppFixture _app;

        public J04To06SearchTests(AppFixture app)
        {
            _app = app;
        }

        private async Task<ExploreViewModel> Explore(string term)
        {
            await Mvx.IoCProvider.Resolve<IBrandingService>().StoreDefault();
            var since = _app.Views.Shown.Count;
            var start = await _app.Views.StartScreen();

            // The term goes to the explore command; the list search screen then has to be told to
            // show its initial views before the explore model appears.
            await start.NavigateExploreCommand.ExecuteAsync(term);
            await (await _app.Views.WaitFor<ListSearchViewModel>(since)).ShowInitialViewModelsCommand.ExecuteAsync();
            var explore = await _app.Views.WaitFor<ExploreViewModel>(since);
            await explore.LoadWalksTask.Task;
            return explore;
        }

        /// <summary>
        /// Expected uids are in the order the list shows them; a term matching nothing gives an
        /// empty list and the no-result banner.
        /// </summary>
        [Theory]
        [InlineData("stadt", new[] { 12, 16 })]
        [InlineData("Rundgang", new[] { 12 })]
        [InlineData("Zeppelin", new int[0])]
        public async Task J04_a_term_from_the_start_screen_lists_the_matching_walks_newest_first_or_tells_of_none(string term, int[] walks)
        {
            var explore = await Explore(term);

            Assert.Equal(walks, explore.Walks.Select(w => w.Entity.Uid));
            Assert.Equal(walks.Length, explore.TotalCount);
            // With results there is no banner at all.
            Assert.Equal(walks.Length == 0 ? "NoResultTitle".Localize("", "SearchViewModel") : null, _app.Banner());
        }

        [Fact]
        public async Task J04_a_search_without_network_warns_and_loads_once_the_network_is_back()
        {
            Connectivity.NetworkAccess = NetworkAccess.None;
            // The screens earlier tests left appeared warn first, on the screen then on top.
            _app.DismissBanner();
            try
            {
                var explore = await Explore("Park");
                Assert.Empty(explore.Walks);
                Assert.Equal("NoConnectionTitle".Localize(string.Empty, "NetworkService"), _app.Banner());

                Connectivity.NetworkAccess = NetworkAccess.Internet;
                // Once access returns, the walks load without the test searching again.
                await explore.LoadWalksTask.Task;

                Assert.Equal(new[] { 16 }, explore.Walks.Select(w => w.Entity.Uid));
            }
            finally
            {
                Connectivity.NetworkAccess = NetworkAccess.Internet;
            }
        }

        [Fact]
        public async Task J05_a_category_switched_off_in_the_filter_leaves_its_walks_out_of_the_next_search()
        {
            var explore = await Explore(null);
            var since = _app.Views.Shown.Count;

            // The command's task ends only when the filter closes, so it is held and awaited after
            // closing.
            var closed = explore.NavigateFilterCommand.ExecuteAsync();
            var filter = await _app.Views.WaitFor<SearchFilterViewModel>(since);
            filter.Categories.Single(c => c.Categorie == DranoRio.Enumeration.Enums.WalkCategorie.CITY_GUIDE).IsSearchEnabled = false;
            try
            {
                await filter.CloseCommand.ExecuteAsync();
                await closed;
                await explore.LoadWalksTask.Task;

                Assert.Equal(new[] { 16 }, explore.Walks.Select(w => w.Entity.Uid));
            }
            finally
            {
                // The category is switched back even if the assertions fail, so later searches
                // include city guides again.
                filter.Categories.Single(c => c.Categorie == DranoRio.Enumeration.Enums.WalkCategorie.CITY_GUIDE).IsSearchEnabled = true;
            }
        }

        [Fact]
        public async Task J05_languages_chosen_in_the_filter_limit_the_next_search_to_walks_in_them()
        {
            var explore = await Explore(null);
            var all = explore.Walks.Select(w => w.Entity.Uid).ToList();
            var requests = new StringWriter();
            // Server requests are logged to a synchronized writer so the request query can be
            // inspected.
            _app.Server.Log = TextWriter.Synchronized(requests);
            try
            {
                var filter = await ChooseLanguages(explore, (int)DranoRio.Enumeration.Enums.Language.EN);
                Assert.True(filter.HasFilterChanged);
                // The newest walks request must carry locale=en.
                Assert.Contains("locale=en", requests.ToString().Split('\n').Last(l => l.Contains("/walks?")));
                Assert.Equal(new[] { 12 }, explore.Walks.Select(w => w.Entity.Uid));

                // Choosing English a second time toggles it off and the full list returns.
                await ChooseLanguages(explore, (int)DranoRio.Enumeration.Enums.Language.EN);
                Assert.Equal(all, explore.Walks.Select(w => w.Entity.Uid));
            }
            finally
            {
                _app.Server.Log = null;
                // The language filter is stored under its setting attribute's key; an empty list
                // clears it.
                CrossSettings.Current.Set(DranoRio.Enumeration.Enums.Filter.FILTER_LANGUAGE.GetAttribute<SettingAttribute>().StorageKey, new List<string>());
            }
        }

        /// <summary>
        /// Opens the filter, taps its languages text, toggles the position in the list and closes
        /// the sheet; returns once the search has loaded again.
        /// </summary>
        private async Task<SearchFilterViewModel> ChooseLanguages(ExploreViewModel explore, int position)
        {
            var since = _app.Views.Shown.Count;
            var closed = explore.NavigateFilterCommand.ExecuteAsync();
            var filter = await _app.Views.WaitFor<SearchFilterViewModel>(since);
            // The text view gets the filter layout's languages id inside a bare frame, so
            // OnViewCreated can bind the real view to it.
            var languages = new TextView { Id = Resource.Id.filter_languages };
            var layout = new FrameLayout();
            layout.AddView(languages);
            new SearchFilterView { ViewModel = filter }.OnViewCreated(layout, null);

            // The language choice is read from console input, so the position and a newline are
            // queued before the click.
            Console.SetIn(new StringReader(position + "\n"));
            languages.PerformClick();
            // After choosing, the text view shows the filter's language preview.
            Assert.Equal(filter.LanguageFilter.Preview, languages.Text);

            await filter.CloseCommand.ExecuteAsync();
            await closed;
            await explore.LoadWalksTask.Task;
            return filter;
        }

        [Fact]
        public async Task J06_the_map_shows_the_walks_within_the_radius_of_the_position()
        {
            var map = await WalkRun.OpenMapAsync(_app);
            try
            {
                // The map's load task stays null until loading starts, so it is awaited only after
                // it appears.
                await WalkRun.Until(() => map.LoadWalksTask != null);
                await map.LoadWalksTask.Task;

                Assert.Equal(new[] { 12 }, map.Walks.Select(w => w.Uid));
            }
            finally
            {
                await map.CloseCommand.ExecuteAsync();
            }
        }
    }
}
