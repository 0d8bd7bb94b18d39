/*
 * Runs against the shared app fixture, resolving the offline services from ShinyHost. Each test
 * first clears all offline storage, then stores brandings or walks and checks the folders on disk,
 * update flags, jobs and the offline manager view model. Global state a test changes, such as
 * network access, the backend URL or the current branding setting, is put back in finally so later
 * tests in the collection see the usual setup.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Acr.Settings;
using DranoRio.Models.Entities.Account;
using DranoRio.Models.Entities.UI.Offline;
using DranoRio.Services.Implementations.Remote;
using DranoRio.Services.Interfaces;
using DranoRio.Services.Interfaces.Offline;
using DranoRio.Services.Interfaces.Remote;
using DranoRio.Tests.Core;
using DranoRio.Tests.Jobs;
using DranoRio.Utils.Exceptions.Offline;
using DranoRio.Utils.Extensions;
using DranoRio.ViewModels.Offline;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Logging;
using Shiny;
using Shiny.Jobs;
using Xamarin.Essentials;
using Xunit;
using Storage = DranoRio.Enumeration.Enums.Storage;

namespace DranoRio.Tests.Faults
{
    /// <summary>Faults in storing brandings and walks for offline use, and in the offline manager.</summary>
    [Collection("App")]
    public class OfflineFaultTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so these are resolved again for every test.
        /// </summary>
        private readonly AppFixture _app;
        private readonly IOfflineStorageService _storage;
        private readonly IOfflineResolverService _resolver;

        public OfflineFaultTests(AppFixture app)
        {
            _app = app;
            _storage = ShinyHost.Resolve<IOfflineStorageService>();
            _resolver = ShinyHost.Resolve<IOfflineResolverService>();
        }

        /// <summary>
        /// The two-hourly "UpdateOfflineBrandings" job downloads a flagged branding again from the
        /// server, and the new copy keeps its images.
        /// </summary>
        [Fact]
        public async Task The_branding_update_job_downloads_a_flagged_branding_again()
        {
            await _storage.RemoveAllAsync();
            Assert.True(await _storage.UpdateBrandingAsync(5));
            var data = _resolver.LocalFilePath(Storage.BRANDINGS, 5, null, true);
            // Changes the stored text so the legal notice no longer starts as the server's does;
            // the later check can only pass if the job replaced the file.
            File.WriteAllText(data, File.ReadAllText(data).Replace("Stadt Musterhausen", "Alt"));
            // Marks branding 5 for update; after the job the flag must be gone.
            ShinyHost.Resolve<IFileStorageService>().CreateFlag(_resolver.LocalPath(Storage.BRANDINGS, 5, null, true), "update");

            // Runs the job at once by name instead of waiting for its schedule.
            await ShinyHost.Resolve<IJobManager>().Run("UpdateOfflineBrandings");

            Assert.False(ShinyHost.Resolve<IOfflineAvaibilityService>().IsBrandingUpdateAvailable(5));
            var branding = await ShinyHost.Resolve<IOfflineService>().LoadBrandingAsync(5);
            Assert.StartsWith("Stadt Musterhausen", branding.LegalNotice);
            Assert.True(File.Exists(branding.Logo.Resource));
        }

        [Fact]
        public async Task A_failed_branding_update_leaves_no_temporary_folder()
        {
            await _storage.RemoveAllAsync();
            Assert.True(await _storage.UpdateBrandingAsync(5));

            // An already-cancelled token makes the second update fail and return false.
            Assert.False(await _storage.UpdateBrandingAsync(5, new CancellationToken(true)));

            // Only the folder of the kept copy may remain; a temporary folder of the failed
            // attempt would show up as another entry.
            Assert.Equal(new[] { "5" }, Directory.GetDirectories(_resolver.RootPath(Storage.BRANDINGS, true)).Select(Path.GetFileName));
        }

        /// <summary>
        /// Walk 14 in English comes from the answer cache with no network, then the branding check
        /// fails while the walk is still being written into its temporary folder.
        /// </summary>
        [Fact]
        public async Task A_download_failing_on_the_branding_check_without_network_leaves_only_the_stored_walk()
        {
            var brandings = ShinyHost.Resolve<IBrandingService>();
            // Makes branding 5 current; StoreDefault in finally switches back.
            await brandings.Store(await brandings.GetBrandingByProfile(5));
            await _storage.RemoveAllAsync();
            await _storage.StoreAsync(14, "de");
            await _storage.StoreAsync(14, "en");
            // English is stored and removed so that its walk answer can be read from the answer
            // cache once the network is off.
            await _storage.RemoveAsync(14, "en");
            // Network off for the failing store; restored in finally.
            Connectivity.NetworkAccess = NetworkAccess.None;
            try
            {
                await Assert.ThrowsAsync<OfflineStoreException>(() => _storage.StoreAsync(14, "en"));
            }
            finally
            {
                Connectivity.NetworkAccess = NetworkAccess.Internet;
                await brandings.StoreDefault();
            }

            // A store task still running after the failure would write its folder a moment later.
            await Task.Delay(300);
            Assert.Equal(new[] { "de" }, Directory.GetDirectories(_resolver.LocalPath(Storage.WALKS, 14, null, true)).Select(Path.GetFileName));
        }

        /// <summary>
        /// Walk 14's author has branding 5; with its stored copy up to date no new copy is
        /// downloaded when the walk is stored again.
        /// </summary>
        [Fact]
        public async Task Storing_a_walk_again_keeps_its_stored_branding_that_is_up_to_date()
        {
            // Branding 5 becomes the stored current branding; the default is put back in finally.
            CrossSettings.Current.Set("__branding", new Branding(new Profile(5, "Stadt Musterhausen"), false));
            await _storage.RemoveAllAsync();
            await _storage.StoreAsync(14, "de");
            var data = _resolver.LocalFilePath(Storage.BRANDINGS, 5, null, true);
            // Rewrites the date text in the stored branding to the current time in sortable
            // format, so the stored copy counts as the latest.
            File.WriteAllText(data, File.ReadAllText(data).Replace("0001-01-01T00:00:00", $"{DateTime.Now:s}"));
            try
            {
                await _storage.StoreAsync(14, "de");
            }
            finally
            {
                CrossSettings.Current.Set("__branding", ShinyHost.Resolve<IBrandingService>().Default);
            }

            Assert.True(await _storage.IsLatestBrandingStored(5));
        }

        [Fact]
        public async Task A_temporary_folder_beside_a_stored_language_is_not_listed()
        {
            await _storage.RemoveAllAsync();
            await _storage.StoreAsync(12, "de");
            // A directory whose name is not a bare language is created next to de.
            Directory.CreateDirectory(_resolver.LocalPath(Storage.WALKS, 12, "5ald4b3s.avg_en", true));

            Assert.Equal(new[] { "de" }, (await ShinyHost.Resolve<IOfflineService>().LoadAll()).Select(i => i.Translation.Locale));
        }

        /// <summary>
        /// The update check goes to a server that does not answer, so the update is still running
        /// when the list is loaded again.
        /// </summary>
        [Fact]
        public async Task A_refresh_of_the_manager_keeps_the_item_of_an_update_still_running()
        {
            await _storage.RemoveAllAsync();
            await _storage.StoreAsync(12, "de");
            // IoCConstruct builds the view model with its dependencies from the container.
            var manager = Mvx.IoCProvider.IoCConstruct<OfflineManagerViewModel>();
            await manager.RefreshAsync();
            // RefreshAsync starts the load; awaiting RefreshTask waits until the list is filled.
            await manager.RefreshTask.Task;
            var item = manager.ItemSource.Single();
            // Port 0 picks a free port; the listener never accepts or replies, so HTTP requests to
            // it get no answer.
            var silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            var backend = CrossSettings.Current.Get<string>(BaseService.BASE_URL_KEY);
            CrossSettings.Current.Set(BaseService.BASE_URL_KEY, $"http://{silent.LocalEndpoint}/");
            // A "y" line is placed on standard input before the update starts, so anything reading
            // the console during it gets that answer.
            Console.SetIn(new StringReader("y\n"));
            // Not awaited: the update keeps hanging on the silent server while the list is
            // refreshed.
            var update = ((IMvxAsyncCommand<OfflineManagerItem>)manager.RefreshItemCommand).ExecuteAsync(item);
            try
            {
                await WalkRun.Until(() => item.IsDownloading);
                await manager.RefreshAsync();
                await manager.RefreshTask.Task;

                // Same instance, so the running update stays bound to the item in the list.
                Assert.Same(item, manager.ItemSource.Single());
            }
            finally
            {
                // Restore the backend and stop the listener so the hanging request ends, then
                // await the update so it finishes before the next test.
                CrossSettings.Current.Set(BaseService.BASE_URL_KEY, backend);
                silent.Stop();
                await update;
            }
        }

        [Fact]
        public async Task Updating_a_stored_walk_without_network_warns_of_it()
        {
            await _storage.RemoveAllAsync();
            await _storage.StoreAsync(16, "de");
            var manager = Mvx.IoCProvider.IoCConstruct<OfflineManagerViewModel>();
            await manager.RefreshAsync();
            await manager.RefreshTask.Task;
            Connectivity.NetworkAccess = NetworkAccess.None;
            try
            {
                await ((IMvxAsyncCommand<OfflineManagerItem>)manager.RefreshItemCommand).ExecuteAsync(manager.ItemSource.Single());

                // The banner must show the localized no-connection title from the NetworkService
                // resources.
                Assert.Equal("NoConnectionTitle".Localize(string.Empty, "NetworkService"), _app.Banner());
            }
            finally
            {
                Connectivity.NetworkAccess = NetworkAccess.Internet;
            }
        }

        [Fact]
        public async Task Removing_a_stored_walk_asks_with_its_title_and_language()
        {
            await _storage.RemoveAllAsync();
            await _storage.StoreAsync(12, "de");
            var dialogs = new RecordingDialogs();
            // Built by hand with RecordingDialogs, which declines the question, so nothing is
            // removed and the question can be read afterwards.
            var manager = new OfflineManagerViewModel(_storage, ShinyHost.Resolve<IOfflineService>(), dialogs, ShinyHost.Resolve<IMvxLog>());
            await manager.RefreshAsync();
            await manager.RefreshTask.Task;

            await ((IMvxAsyncCommand)manager.ItemSource.Single().RemoveCommand).ExecuteAsync();

            // The message carries the walk's title and the name of its language.
            Assert.Equal("Die Offline-Daten von „Altstadt-Rundgang“ in Deutsch löschen?", dialogs.Asked.Message);
        }
    }
}
