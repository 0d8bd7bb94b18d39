/*
 * Exercises launch paths: a first launch with no link choosing a branding from the list, a walk
 * code scanned in the branding selection opened from settings, a first launch whose install
 * referrer names a station, a referrer that only names a branding, the cache expiry of the
 * branding list, and links handed to the start screen. Views are awaited through the fixture's
 * record of shown views, counting from an index taken before each action so older views are
 * ignored. Tests that switch the branding put the default back in finally.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Acr.Settings;
using Com.Android.Installreferrer.Api;
using DranoRio.Services.Interfaces.Remote;
using DranoRio.Tests.Core;
using DranoRio.ViewModels.Branding;
using DranoRio.ViewModels.Branding.Search;
using DranoRio.ViewModels.Main;
using DranoRio.ViewModels.Preferences;
using DranoRio.ViewModels.Search;
using DranoRio.ViewModels.Search.Preview;
using MvvmCross;
using MonkeyCache.FileStore;
using MvvmCross.Navigation;
using Xamarin.Essentials;
using Xunit;

namespace DranoRio.Tests.Jobs
{
    /// <summary>
    /// A first launch is a new start screen with no branding stored; the install's referrer is the
    /// device's.
    /// </summary>
    [Collection("App")]
    public class J01To03LaunchTests
    {
        private readonly AppFixture _app;

        public J01To03LaunchTests(AppFixture app)
        {
            _app = app;
        }

        private static IBrandingService Brandings => Mvx.IoCProvider.Resolve<IBrandingService>();

        /// <summary>
        /// A null referrer: the install was looked up already.
        /// </summary>
        private async Task<StartViewModel> FirstLaunch(string referrer, int since)
        {
            await _app.Views.StartScreen();
            // Forgetting the stored branding, the launched-before flag and the referrer makes the
            // next start look like a first launch.
            _app.ForgetSettings("__branding", "__hasLaunchedBefore", InstallReferrerClient.ReferrerKey);
            if (referrer == null)
            {
                // Locking the deferred-install service gives the null-referrer case; otherwise the
                // referrer goes where the install-referrer client keeps it.
                Mvx.IoCProvider.Resolve<IDeferredInstallService>().Lock();
            }
            else
            {
                CrossSettings.Current.Set(InstallReferrerClient.ReferrerKey, referrer);
            }
            await Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<StartViewModel>();
            var start = await _app.Views.WaitFor<StartViewModel>(since);
            // A null argument launches without a link.
            start.LaunchCommand.Execute(null);
            return start;
        }

        [Fact]
        public async Task J01_a_first_launch_without_a_link_stores_the_branding_chosen_from_the_list()
        {
            // The index is taken before launching so each WaitFor sees only views this test opens.
            var since = _app.Views.Shown.Count;
            var start = await FirstLaunch(null, since);
            var selection = await _app.Views.WaitFor<BrandingViewModel>(since);
            try
            {
                // On a first launch the selection offers no way back; from the settings it does.
                Assert.False(selection.IsBackEnabled);
                await selection.ShowInitialViewModelsCommand.ExecuteAsync();
                var list = await _app.Views.WaitFor<BrandingListViewModel>(since);
                await list.LoadBrandingsTask.Task;
                Assert.Equal(new[] { 0, 5, 7 }, list.Brandings.Select(b => b.Profile.Uid));

                // Index 1 of the listed uids 0, 5, 7 is branding 5.
                list.SelectBrandingCommand.Execute(list.Brandings[1]);
                await start.LaunchTask.Task;

                var current = Brandings.Current;
                Assert.Equal(5, current.Profile.Uid);
                // The chosen branding's logo must be a local file, and every start tile takes its
                // secondary colour.
                Assert.True(current.Logo.IsLocal);
                Assert.All(start.MenuItems, tile => Assert.Equal(current.SecondaryColor, tile.Background));
            }
            finally
            {
                await Brandings.StoreDefault();
            }
        }

        /// <summary>
        /// Later, from the settings: a scanned walk of branding 5 switches to that branding and
        /// closes the selection with the walk to open.
        /// </summary>
        [Fact]
        public async Task J01_a_walk_code_scanned_in_the_selection_from_the_settings_switches_to_its_branding()
        {
            await Brandings.StoreDefault();
            var since = _app.Views.Shown.Count;
            await Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<MainPreferenceViewModel>();
            await (await _app.Views.WaitFor<MainPreferenceViewModel>(since)).ShowBrandingSelectionCommand.ExecuteAsync();
            var selection = await _app.Views.WaitFor<BrandingViewModel>(since);
            try
            {
                Assert.True(selection.IsBackEnabled);
                await selection.ShowInitialViewModelsCommand.ExecuteAsync();
                var scan = await _app.Views.WaitFor<BrandingScanViewModel>(since);

                // The scanned code names walk 14, which belongs to branding 5, so the switch comes
                // from the walk.
                Assert.True(await scan.ProcessMetaValue("dradenex://scan?walk=14&in=selection"));
                // The selection closes asynchronously, so the test waits for it in the closed list
                // before checking the branding.
                await WalkRun.Until(() => _app.Views.Closed.Contains(selection));

                Assert.Equal(5, Brandings.Current.Profile.Uid);
                Assert.Contains(selection, _app.Views.Closed);
            }
            finally
            {
                await Brandings.StoreDefault();
            }
        }

        /// <summary>
        /// The linked station's walk belongs to branding 5, so that branding is stored first.
        /// </summary>
        [Fact]
        public async Task J02_a_first_launch_after_a_linked_install_opens_the_linked_station()
        {
            var since = _app.Views.Shown.Count;
            try
            {
                // The station link is the value of the referrer parameter among the
                // install-referrer parameters.
                await FirstLaunch("utm_source=plakat&referrer=an.flussufer-station", since);
                var scanner = await _app.Views.WaitFor<ScannerViewModel>(since);
                // As the scanner view does when it resumes.
                scanner.ProcessMetaCommand.Execute(scanner.InitMetaValue);

                var preview = await _app.Views.WaitFor<StationPreviewViewModel>(since);
                // The linked station 104 lies on walk 14.
                Assert.Equal((14, 104), (preview.Walk.Uid, preview.Station.Uid));
                Assert.Equal(5, Brandings.Current.Profile.Uid);
                // After the link is handled the deferred-install service is left locked.
                Assert.True(Mvx.IoCProvider.Resolve<IDeferredInstallService>().IsLocked);
            }
            finally
            {
                _app.ForgetSettings(InstallReferrerClient.ReferrerKey);
                await Brandings.StoreDefault();
            }
        }

        [Fact]
        public async Task J02_a_linked_branding_is_stored_and_no_link_is_left_to_open()
        {
            await Brandings.StoreDefault();
            try
            {
                // Matching a referrer that names a branding returns no link yet stores branding 7.
                Assert.Null(await Mvx.IoCProvider.Resolve<IDeferredInstallService>().MatchReferrer("an.museum"));
                Assert.Equal(7, Brandings.Current.Profile.Uid);
            }
            finally
            {
                await Brandings.StoreDefault();
            }
        }

        /// <summary>
        /// Answers are cached for a while: a fresh entry is served without network, an expired
        /// one is asked for again.
        /// </summary>
        [Theory]
        [InlineData(15, true)]
        [InlineData(-1, false)]
        public async Task J01_the_branding_list_is_served_from_the_cache_only_until_it_expires(int minutes, bool listed)
        {
            // IoCConstruct builds a new list model, so no other test's list state is shared.
            var list = Mvx.IoCProvider.IoCConstruct<BrandingListViewModel>();
            // The first refresh runs with network and fills the cache.
            await list.RefreshCommand.ExecuteAsync();
            var key = "GET:" + _app.Server.BaseUrl + "brandings";
            // The cached answer is stored again with an expiry 15 minutes ahead or 1 minute past.
            Barrel.Current.Add(key, Barrel.Current.Get<string>(key), TimeSpan.FromMinutes(minutes));
            // With the network off only the cache can answer, so three brandings appear only while
            // the entry is fresh.
            Connectivity.NetworkAccess = NetworkAccess.None;
            try
            {
                list.Brandings.Clear();
                await list.RefreshCommand.ExecuteAsync();

                Assert.Equal(listed, list.Brandings.Count == 3);
            }
            finally
            {
                Connectivity.NetworkAccess = NetworkAccess.Internet;
            }
        }

        /// <summary>
        /// A walk alone opens the walk preview, a walk with a station the station preview, and a
        /// station alone the list of walks.
        /// </summary>
        [Theory]
        [InlineData("dradenex://open?walk=12", typeof(WalkPreviewViewModel))]
        [InlineData("https://www.city-tours.example/app/open?walk=12&station=102", typeof(StationPreviewViewModel))]
        [InlineData("dradenex://open?station=102", typeof(WalkListPreviewViewModel))]
        public async Task J03_a_link_opens_its_preview(string link, System.Type preview)
        {
            await Brandings.StoreDefault();
            var start = await _app.Views.StartScreen();
            var since = _app.Views.Shown.Count;

            // The link is the launch argument; the scanner then processes it as its initial value.
            start.LaunchCommand.Execute(link);
            await start.LaunchTask.Task;
            var scanner = await _app.Views.WaitFor<ScannerViewModel>(since);
            scanner.ProcessMetaCommand.Execute(scanner.InitMetaValue);

            // Waiting for the base preview type catches whichever preview opens; the concrete type
            // is checked next.
            await _app.Views.WaitFor<BasePreviewViewModel>(since);
            Assert.IsType(preview, _app.Views.Shown.Last());
        }
    }
}
