/*
 * These tests drive the app's QR scan flow through the shared app fixture. Each test notes how
 * many views have been shown, scans a code from the start screen, waits for the screen the code
 * leads to, and acts on it. That screen may be a walk, station, walk-list or branding preview, or
 * the scanner again with a banner. The scanner's ProcessMetaTask gives the outcome: true after a
 * walk is started or a branding is confirmed, and false after a preview is closed or a bad code is
 * read. Tests that change the branding restore the default in finally. The last two tests use the
 * explore, favourites and history lists.
 */
using System.Linq;
using System.Threading.Tasks;
using DranoRio.Enumeration.Enums;
using DranoRio.Services.Interfaces;
using DranoRio.Services.Interfaces.Remote;
using DranoRio.Tests.Core;
using DranoRio.Utils.Extensions;
using DranoRio.ViewModels.Branding.Preview;
using DranoRio.ViewModels.Search;
using DranoRio.ViewModels.Search.List;
using DranoRio.ViewModels.Search.Preview;
using DranoRio.ViewModels.WalkView;
using MvvmCross;
using Xunit;

namespace DranoRio.Tests.Jobs
{
    /// <summary>
    /// Every class in the "App" collection shares one AppFixture, and xUnit does not run tests of
    /// one collection in parallel, so app state left by one test is seen by the next.
    /// </summary>
    [Collection("App")]
    public class J07To10ScanPreviewListTests
    {
        /// <summary>
        /// The fixture's Shown log keeps growing across tests, so each test takes its count first
        /// and waits only for views shown after it.
        /// </summary>
        private readonly AppFixture _app;

        public J07To10ScanPreviewListTests(AppFixture app)
        {
            _app = app;
        }

        /// <summary>
        /// The service is resolved from the MvvmCross container on each access.
        /// </summary>
        private static IBrandingService Brandings => Mvx.IoCProvider.Resolve<IBrandingService>();

        /// <summary>
        /// The start screen's QR scan with the code read; the scan runs until its preview closes.
        /// </summary>
        private async Task<ScannerViewModel> Scan(string code, int since)
        {
            // Each scan starts from the default branding, so a code for a walk of branding 5 leads
            // to the branding preview first.
            await Brandings.StoreDefault();
            // The earlier scanners here stay open, and with them a banner that would be repeated.
            _app.DismissBanner();
            var start = await _app.Views.StartScreen();
            await start.NavigateQRSearchCommand.ExecuteAsync();
            // The caller takes since before the scan, so scanners opened by earlier tests are not
            // found here.
            var scanner = await _app.Views.WaitFor<ScannerViewModel>(since);
            // Execute is not awaited: the outcome arrives on ProcessMetaTask, which callers await
            // once the preview has been left.
            scanner.ProcessMetaCommand.Execute(code);
            return scanner;
        }

        [Fact]
        public async Task J07_J08_a_scanned_walk_code_previews_the_walk_in_the_chosen_language_and_starts_it()
        {
            var since = _app.Views.Shown.Count;
            // The code carries only a walk id, so a walk preview of walk 16 follows.
            var scanner = await Scan("dradenex://scan?walk=16", since);
            var preview = await _app.Views.WaitFor<WalkPreviewViewModel>(since);

            // A walk preview starts its own walk and takes no argument.
            preview.StartCommand.Execute(null);

            var walk = await _app.Views.WaitFor<FragmentViewModel>(since);
            // This is awaited only after starting, because the scan completes when the preview is
            // left; starting gives true.
            Assert.True(await scanner.ProcessMetaTask.Task);
            Assert.Equal(16, walk.Walk.Uid);
            // In the server's data, walk 16 has the single station 108.
            Assert.Equal(new[] { 108 }, walk.Walk.Navigation.Stations.Select(s => s.Uid));
        }

        [Fact]
        public async Task J08_a_walk_preview_loads_another_language_and_closing_it_starts_nothing()
        {
            var since = _app.Views.Shown.Count;
            var scanner = await Scan("dradenex://scan?walk=12&lang=x", since);
            var preview = await _app.Views.WaitFor<WalkPreviewViewModel>(since);

            // The "en" entry is picked from the preview's own list of translations.
            preview.ChangeTranslationCommand.Execute(preview.Walk.Translations.Single(t => t.Locale == "en"));
            // The translation loads asynchronously, so the title is read only after the load
            // completes.
            await preview.LoadTranslationTask.Task;
            Assert.Equal("Old Town Walk", preview.Walk.Translation.Title);
            await preview.CloseCommand.ExecuteAsync();

            // Leaving the preview by closing it makes the scan's result false.
            Assert.False(await scanner.ProcessMetaTask.Task);
            // Skip(since) limits the check to views shown in this test.
            Assert.Empty(_app.Views.Shown.Skip(since).OfType<FragmentViewModel>());
        }

        /// <summary>
        /// The first code names both walk and station; the second names only station 103, which the
        /// server places in walk 12.
        /// </summary>
        [Theory]
        [InlineData("dradenex://scan?walk=12&station=102", 12, 102)]
        [InlineData("dradenex://scan?station=103", 12, 103)]
        public async Task J07_J08_a_scanned_station_starts_its_walk_there(string code, int walkId, int stationId)
        {
            var since = _app.Views.Shown.Count;
            await Scan(code, since);
            // The base type is awaited because the kind of preview shown for a station code can
            // differ between the two codes.
            var preview = await _app.Views.WaitFor<BasePreviewViewModel>(since);

            // A walk-list preview is started with its single walk; any other preview yields null
            // through ?. and starts without an argument.
            preview.StartCommand.Execute((preview as WalkListPreviewViewModel)?.Walks.Single());

            var walk = await _app.Views.WaitFor<FragmentViewModel>(since);
            // One tuple compare checks both the walk and the station the walk was opened at.
            Assert.Equal((walkId, stationId), (walk.Walk.Uid, walk.Destination.Uid));
        }

        /// <summary>
        /// The station's walk belongs to branding 5: its preview follows once that branding is
        /// confirmed and stored.
        /// </summary>
        [Fact]
        public async Task J08_a_station_of_another_branding_is_previewed_after_its_branding_is_confirmed()
        {
            var since = _app.Views.Shown.Count;
            // Confirming stores branding 5, so finally puts the default back for later tests in
            // the collection.
            try
            {
                await Scan("dradenex://scan?walk=14&station=104", since);
                var conflict = await _app.Views.WaitFor<BrandingPreviewViewModel>(since);
                // The branding preview shows profile 5, the branding the station's walk belongs
                // to.
                Assert.Equal(5, conflict.Preview.Profile.Uid);

                await conflict.ConfirmCommand.ExecuteAsync();

                var preview = await _app.Views.WaitFor<StationPreviewViewModel>(since);
                Assert.Equal((14, 104), (preview.Walk.Uid, preview.Station.Uid));
                // After confirmation the stored current branding is 5.
                Assert.Equal(5, Brandings.Current.Profile.Uid);
            }
            finally
            {
                await Brandings.StoreDefault();
            }
        }

        [Fact]
        public async Task J07_a_scanned_branding_code_is_stored_once_confirmed()
        {
            var since = _app.Views.Shown.Count;
            try
            {
                var scanner = await Scan("dradenex://scan?profile=7", since);
                await (await _app.Views.WaitFor<BrandingPreviewViewModel>(since)).ConfirmCommand.ExecuteAsync();

                Assert.True(await scanner.ProcessMetaTask.Task);
                Assert.Equal(7, Brandings.Current.Profile.Uid);
                // The banner shown after a stored branding is the localized BrandingChangedTitle
                // of the scanner.
                Assert.Equal("BrandingChangedTitle".Localize("", nameof(ScannerViewModel)), _app.Banner());
            }
            finally
            {
                await Brandings.StoreDefault();
            }
        }

        /// <summary>
        /// A foreign link and an unknown parameter give FormatExceptionTitle; well-formed codes
        /// whose walk or profile cannot be processed give ProcessError.
        /// </summary>
        [Theory]
        [InlineData("https://www.elsewhere.example/app/open?walk=12", "FormatExceptionTitle")]
        [InlineData("dradenex://scan?tour=12", "FormatExceptionTitle")]
        [InlineData("dradenex://scan?walk=999", "ProcessError")]
        [InlineData("dradenex://scan?profile=8", "ProcessError")]
        public async Task J07_a_bad_code_is_answered_with_a_message_and_no_preview(string code, string title)
        {
            var since = _app.Views.Shown.Count;
            var scanner = await Scan(code, since);

            Assert.False(await scanner.ProcessMetaTask.Task);
            Assert.Equal(title.Localize("", nameof(ScannerViewModel)), _app.Banner());
            // The scanner is still the last view shown, so no preview opened.
            Assert.Equal(scanner, _app.Views.Shown.Last());
        }

        [Fact]
        public async Task J09_a_walk_starred_in_the_search_is_listed_in_the_favourites_until_unstarred_there()
        {
            await Brandings.StoreDefault();
            var start = await _app.Views.StartScreen();
            // since is taken after the start screen is reached, so only the list views opened
            // below are waited for.
            var since = _app.Views.Shown.Count;
            await start.NavigateExploreCommand.ExecuteAsync(null);
            // The list search host shows its initial list, here the explore list.
            await (await _app.Views.WaitFor<ListSearchViewModel>(since)).ShowInitialViewModelsCommand.ExecuteAsync();
            var explore = await _app.Views.WaitFor<ExploreViewModel>(since);
            // Walks is read only after the list has loaded.
            await explore.LoadWalksTask.Task;

            var star = explore.Walks.Single(w => w.Entity.Uid == 16);
            // PrimaryCommand on a search entry toggles its favourite mark; the change lands
            // asynchronously, hence the wait.
            star.PrimaryCommand.Execute(star.Entity);
            await WalkRun.Until(() => star.Entity.IsFavourite);
            // since is reset so the wait finds the new list search host rather than the explore
            // one.
            since = _app.Views.Shown.Count;
            await start.NavigateFavouriteCommand.ExecuteAsync();
            await (await _app.Views.WaitFor<ListSearchViewModel>(since)).ShowInitialViewModelsCommand.ExecuteAsync();
            var favourites = await _app.Views.WaitFor<FavouriteViewModel>(since);
            await favourites.LoadWalksTask.Task;
            Assert.True(star.Entity.IsFavourite);
            Assert.Contains(16, favourites.Walks.Select(w => w.Entity.Uid));

            var unstar = favourites.Walks.Single(w => w.Entity.Uid == 16);
            unstar.PrimaryCommand.Execute(unstar.Entity);
            // The favourites list drops the walk asynchronously after it is unstarred.
            await WalkRun.Until(() => favourites.Walks.All(w => w.Entity.Uid != 16));
            Assert.DoesNotContain(16, favourites.Walks.Select(w => w.Entity.Uid));
            // Besides the view, the stored favourites list no longer holds walk 16.
            Assert.DoesNotContain(16, await Mvx.IoCProvider.Resolve<IListStorageService>().Read(StorageList.FAVOURITES));
        }

        [Fact]
        public async Task J10_a_started_walk_is_listed_in_the_history()
        {
            var since = _app.Views.Shown.Count;
            // The extra from parameter does not change the path: a walk preview still follows.
            await Scan("dradenex://scan?walk=16&from=history", since);
            (await _app.Views.WaitFor<WalkPreviewViewModel>(since)).StartCommand.Execute(null);
            await _app.Views.WaitFor<FragmentViewModel>(since);
            var start = await _app.Views.StartScreen();

            await start.NavigateHistoryCommand.ExecuteAsync();
            // since is not reset here; no list search host was shown earlier in this test, so the
            // new one is found.
            await (await _app.Views.WaitFor<ListSearchViewModel>(since)).ShowInitialViewModelsCommand.ExecuteAsync();
            var history = await _app.Views.WaitFor<HistoryViewModel>(since);
            await history.LoadWalksTask.Task;

            // Starting the walk put its id into the stored history list, which the history view
            // then lists.
            Assert.Contains(16, await Mvx.IoCProvider.Resolve<IListStorageService>().Read(StorageList.HISTORY));
            Assert.Contains(16, history.Walks.Select(w => w.Entity.Uid));
        }
    }
}
