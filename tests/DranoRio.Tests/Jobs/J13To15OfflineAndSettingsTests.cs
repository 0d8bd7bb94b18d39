/*
 * These tests cover offline storage: a walk translation is downloaded from its preview and started
 * without the network, the offline manager updates, removes and clears stored walks, and the
 * settings show the stored size. Stored builds paths under the walks folder in MyDocuments, laid
 * out as walk id, locale, then files. Confirmation dialogs read their answer as one line of
 * standard input, so Answer must be called before each command that asks.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using DranoRio.Enumeration.Enums;
using DranoRio.Models.Entities.UI.Offline;
using DranoRio.Services.Interfaces.Offline;
using DranoRio.Services.Interfaces.Remote;
using DranoRio.Tests.Core;
using DranoRio.Utils.Extensions;
using DranoRio.ViewModels.Main;
using DranoRio.ViewModels.Offline;
using DranoRio.ViewModels.Preferences;
using DranoRio.ViewModels.Preferences.Fragments;
using DranoRio.ViewModels.Search;
using DranoRio.ViewModels.Search.Preview;
using DranoRio.ViewModels.WalkView;
using MvvmCross;
using MvvmCross.Commands;
using Xamarin.Essentials;
using Xunit;

namespace DranoRio.Tests.Jobs
{
    /// <summary>
    /// Dialogs read the user's answer from standard input, so each test types its answers there.
    /// </summary>
    [Collection("App")]
    public class J13To15OfflineAndSettingsTests
    {
        private readonly AppFixture _app;

        public J13To15OfflineAndSettingsTests(AppFixture app)
        {
            _app = app;
        }

        private static IOfflineStorageService Storage => Mvx.IoCProvider.Resolve<IOfflineStorageService>();

        /// <summary>
        /// For example, Stored("12", "de", "data.json") gives MyDocuments/walks/12/de/data.json.
        /// </summary>
        private static string Stored(params string[] path) =>
            Path.Combine(new[] { Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "walks" }.Concat(path).ToArray());

        /// <summary>
        /// Answer("y") puts "y\n" on standard input, enough for one dialog; each call replaces any
        /// unread answers.
        /// </summary>
        private static void Answer(params string[] lines) => Console.SetIn(new StringReader(string.Join("\n", lines) + "\n"));

        [Fact]
        public async Task J13_a_walk_language_downloaded_from_its_preview_is_stored_with_its_media_and_started_offline_until_removed()
        {
            await Mvx.IoCProvider.Resolve<IBrandingService>().StoreDefault();
            // All walks are removed first, so both translations start out not stored.
            await Storage.RemoveAllAsync();
            var since = _app.Views.Shown.Count;
            await (await _app.Views.StartScreen()).NavigateQRSearchCommand.ExecuteAsync();
            (await _app.Views.WaitFor<ScannerViewModel>(since)).ProcessMetaCommand.Execute("dradenex://scan?walk=12&for=offline");
            var preview = await _app.Views.WaitFor<WalkPreviewViewModel>(since);
            await preview.NavigateToDownloadmanagerCommand.ExecuteAsync();
            var offline = await _app.Views.WaitFor<OfflineDataViewModel>(since);
            var german = offline.ItemSource.Single(i => i.Translation.Locale == "de");
            // Walk 12 offers two translations, and neither is stored yet.
            Assert.Equal(new[] { false, false }, offline.ItemSource.Select(i => i.IsStored));

            // The answer is set before the command, so the confirmation dialog finds it.
            Answer("y");
            german.DownloadCommand.Execute(null);
            // Storing runs asynchronously; the size is checked too, so the wait ends only once
            // stored data is counted.
            await WalkRun.Until(() => german.IsStored && german.Size > 0);

            Assert.True(File.Exists(Stored("12", "de", "data.json")));
            Assert.True(File.Exists(Stored("12", "de", "walk-12.png")));
            // Station media are stored per station, here the audio of station 101.
            Assert.True(File.Exists(Stored("12", "de", "stations", "101", "audio.mp3")));
            Connectivity.NetworkAccess = NetworkAccess.None;
            try
            {
                // With the network off, the walk can only come from the stored files, so its audio
                // is marked local.
                preview.StartCommand.Execute(null);
                var walk = await _app.Views.WaitFor<FragmentViewModel>(since);
                Assert.Equal(new[] { 101, 102, 103 }, walk.Walk.Navigation.Stations.Select(s => s.Uid));
                Assert.True(walk.Walk.Navigation.Stations[0].Translation.Media.Audio.IsLocal);
            }
            finally
            {
                Connectivity.NetworkAccess = NetworkAccess.Internet;
            }

            Answer("y");
            german.RemoveCommand.Execute(null);
            await WalkRun.Until(() => !german.IsStored);
            // Removing the translation deletes its folder.
            Assert.False(Directory.Exists(Stored("12", "de")));
        }

        /// <summary>
        /// The update check of a walk the server no longer has answers 404.
        /// </summary>
        [Fact]
        public async Task J14_a_stored_walk_removed_on_the_server_is_kept_and_reported_as_without_update()
        {
            await Storage.RemoveAllAsync();
            await Storage.StoreAsync(16, "de");
            // Renaming the folder makes the manager see walk 99, whose update check the server
            // answers with 404.
            Directory.Move(Stored("16"), Stored("99"));
            // The manager is built and initialized directly, without navigation.
            var manager = Mvx.IoCProvider.IoCConstruct<OfflineManagerViewModel>();
            await manager.Initialize();
            await manager.RefreshTask.Task;

            Answer("y");
            await ((IMvxAsyncCommand<OfflineManagerItem>)manager.RefreshItemCommand).ExecuteAsync(manager.ItemSource.Single());

            Assert.Equal("NoUpdateInfo".Localize(nameof(OfflineDataViewModel)), _app.Banner());
            // The stored data is kept although the server no longer has the walk.
            Assert.True(File.Exists(Stored("99", "de", "data.json")));
            // Cleanup runs only when the assertions pass; later tests clear storage themselves
            // first.
            await Storage.RemoveAllAsync();
        }

        [Fact]
        public async Task J14_J15_the_settings_show_the_offline_size_and_the_manager_updates_removes_and_clears_the_stored_walks()
        {
            await Storage.RemoveAllAsync();
            await Storage.StoreAsync(12, "de");
            await Storage.StoreAsync(12, "en");
            var since = _app.Views.Shown.Count;
            await (await _app.Views.StartScreen()).ShowSubmenuCommand.ExecuteAsync();
            (await _app.Views.WaitFor<SubMenuViewModel>(since)).ShowSettingsCommand.Execute(null);
            var settings = await _app.Views.WaitFor<MainPreferenceViewModel>(since);
            // The size is computed asynchronously, so the task is awaited before it is compared.
            await settings.CalculateOfflineDataSizeTask.Task;
            Assert.Equal(await Storage.CalculateSizeAsync(), settings.OfflineDataSize);
            Assert.True(settings.OfflineDataSize > 0);
            Assert.False(string.IsNullOrEmpty(settings.AppVersion));
            await settings.ShowInitialSettingsCommand.ExecuteAsync();
            await _app.Views.WaitFor<PreferenceViewModel>(since);

            await settings.ShowOfflineManagerCommand.ExecuteAsync();
            var manager = await _app.Views.WaitFor<OfflineManagerViewModel>(since);
            await manager.RefreshTask.Task;
            // Both stored languages of walk 12 are listed, sorted so the order of the manager's
            // items does not matter.
            Assert.Equal(new[] { "de", "en" }, manager.ItemSource.Where(i => i.WalkUid == 12).Select(i => i.Translation.Locale).OrderBy(l => l));
            Assert.All(manager.ItemSource, i => Assert.True(i.Size > 0));

            // Backdating the file lets the check below show that the update rewrote it.
            File.SetLastWriteTimeUtc(Stored("12", "de", "data.json"), new DateTime(2000, 1, 1));
            Answer("y");
            await ((IMvxAsyncCommand<OfflineManagerItem>)manager.RefreshItemCommand).ExecuteAsync(manager.ItemSource.Single(i => i.Translation.Locale == "de"));
            Assert.Equal("UpdateSuccessInfo".Localize(nameof(OfflineDataViewModel)), _app.Banner());
            // A write time later than 2001 shows the file was written again.
            Assert.True(File.GetLastWriteTimeUtc(Stored("12", "de", "data.json")) > new DateTime(2001, 1, 1));

            // The list is awaited again so it is settled before the "en" item is picked.
            await manager.RefreshTask.Task;
            Answer("y");
            await ((IMvxAsyncCommand)manager.ItemSource.Single(i => i.Translation.Locale == "en").RemoveCommand).ExecuteAsync();
            Assert.Equal(new[] { "de" }, manager.ItemSource.Select(i => i.Translation.Locale));
            Assert.False(Directory.Exists(Stored("12", "en")));

            Answer("y");
            await manager.ClearAllCommand.ExecuteAsync();
            // Clearing runs as its own task; the list is refreshed after it before it is checked.
            await manager.ClearAllTask.Task;
            await manager.RefreshTask.Task;
            Assert.Empty(manager.ItemSource);
            Assert.Equal(0, await Storage.CalculateSizeAsync());
        }
    }
}
