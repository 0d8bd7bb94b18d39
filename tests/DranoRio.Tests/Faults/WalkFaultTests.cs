/*
 * Runs walk screens and services inside the shared app fixture: walks are started through the
 * WalkRun helpers, shown view models are read through the app's view recorder, and view changes go
 * through the messenger. Further tests cover view-name parsing, the language selector's result,
 * the audio view model across a view destroy, reading a walk back from saved state, and the length
 * limits of history and favourites, whose previous entries are restored in finally.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using DranoRio.Enumeration.Enums;
using DranoRio.Enumeration.Types;
using DranoRio.Framework.Messages;
using DranoRio.Models.Entities.Walks;
using DranoRio.Services.Interfaces;
using DranoRio.Tests.Core;
using DranoRio.ViewModels.WalkView;
using DranoRio.ViewModels.WalkView.Fragments;
using DranoRio.ViewModels.WalkView.Fragments.Station.Media;
using MediaManager.Library;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;
using static DranoRio.Tests.Jobs.WalkRun;

namespace DranoRio.Tests.Faults
{
    /// <summary>Faults in the walk screens, their view codes, the saved walk and the history.</summary>
    [Collection("App")]
    public class WalkFaultTests
    {
        private readonly AppFixture _app;

        public WalkFaultTests(AppFixture app)
        {
            _app = app;
        }

        /// <summary>
        /// A walk started without a target opens the selector on its list, and the roadmap opens it
        /// on its map even while the target change is current.
        /// </summary>
        [Fact]
        public async Task Target_change_and_roadmap_open_the_selector_on_the_list_and_on_the_map()
        {
            await StartAsync(_app, 12);
            var first = Shown<SelectTargetViewModel>(_app);
            // Started without a target, the selector opens on index 0, the list.
            Assert.Equal(0, first.InitialVisibleIndex);

            Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new WalkViewChangeRequestMessage(this, WalkFragmentViews.SHOW_ROADMAP));
            // Waits for a new selector instance; the roadmap request must open it on index 1, the
            // map.
            await Until(() => Shown<SelectTargetViewModel>(_app) != first);
            Assert.Equal(1, Shown<SelectTargetViewModel>(_app).InitialVisibleIndex);
        }

        [Theory]
        [InlineData("SHOW_ROADMAP", true)]
        [InlineData("NO_SUCH_VIEW", false)]
        public void TryParse_succeeds_only_for_a_view_name(string name, bool parsed)
        {
            Assert.Equal(parsed, WalkFragmentViews.TryParse(name, out var view));
            // On failure the out value is null.
            Assert.Equal(parsed, view != null);
        }

        /// <summary>A walk whose language is not among its translations: Apply with nothing chosen keeps it.</summary>
        [Fact]
        public async Task The_language_dialog_applied_with_nothing_chosen_returns_no_locale()
        {
            // The started walk is serialized to a JObject so its translations can be edited.
            var json = JObject.Parse(JsonConvert.SerializeObject((await StartAsync(_app, 12)).Walk));
            // Keeps only the second translation, so the walk's language is not offered.
            json["translations"] = new JArray(json["translations"][1]);
            // The count taken before navigating makes WaitFor skip selectors shown earlier.
            var since = _app.Views.Shown.Count;
            // The navigation task completes with the selector's result only once the dialog
            // closes, so it is awaited after Apply.
            var chosen = Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<LanguageSelectorViewModel, Walk, string>(json.ToObject<Walk>());

            await (await _app.Views.WaitFor<LanguageSelectorViewModel>(since)).Apply.ExecuteAsync();

            Assert.Null(await chosen);
        }

        /// <summary>The station's audio page, kept while its view is recreated, still follows the player.</summary>
        [Fact]
        public async Task The_audio_page_follows_the_player_after_its_view_is_recreated()
        {
            var audio = Mvx.IoCProvider.IoCConstruct<StationAudioViewModel>();
            audio.Prepare();
            audio.Prepare(new MediaItem(_app.Server.BaseUrl + "media/audio.mp3"));
            // ViewDestroy(false) destroys the view without finishing, so the view model is kept as
            // when the view is recreated.
            audio.ViewDestroy(false);
            var changed = new List<string>();
            audio.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            await audio.PlayPauseCommand.ExecuteAsync();
            // The final destroy comes after playing, so the recorded property changes are all from
            // the kept view model.
            audio.ViewDestroy();

            Assert.Contains(nameof(audio.IsPlaying), changed);
        }

        [Fact]
        public async Task A_walk_lost_from_memory_is_read_back_from_the_saved_state()
        {
            var saved = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "active-walk.txt");
            // Deleted so the wait below sees a fresh write.
            File.Delete(saved);
            var walk = await StartAsync(_app, 12, "en");
            walk.SaveState(new MvxBundle());
            // The state is written in the background, so the test polls until the file exists and
            // is not empty.
            await Until(() => File.Exists(saved) && new FileInfo(saved).Length > 0);

            // Clearing the walk makes the next read load it from the saved file, which holds the
            // English title.
            walk.Walk = null;

            Assert.Equal("Old Town Walk", walk.Walk.Translation.Title);
        }

        /// <summary>History and favourites hold at most their limit; a re-opened walk becomes the newest.</summary>
        [Fact]
        public async Task Lists_keep_at_most_their_limit_and_drop_the_oldest_entry_first()
        {
            var lists = Mvx.IoCProvider.Resolve<IListStorageService>();
            var history = await Clear(lists, StorageList.HISTORY);
            var favourites = await Clear(lists, StorageList.FAVOURITES);
            try
            {
                foreach (var id in new[] { 12, 14, 15, 12, 16 })
                {
                    // Limit 3, traced: 12,14,15 fill the list; 12 again moves to the newest end
                    // giving 15,12 after 14... that is 14,15,12; then 16 drops the oldest, 14,
                    // leaving 15,12,16.
                    await lists.Update(StorageList.HISTORY, id, 3);
                }
                foreach (var id in new[] { 12, 14, 15, 16 })
                {
                    // Limit 3, traced: 12,14,15 fill the list and 16 drops the oldest, 12, leaving
                    // 14,15,16.
                    await lists.Add(StorageList.FAVOURITES, id, 3);
                }

                Assert.Equal(new[] { 15, 12, 16 }, await lists.Read(StorageList.HISTORY));
                Assert.Equal(new[] { 14, 15, 16 }, await lists.Read(StorageList.FAVOURITES));
            }
            finally
            {
                await Clear(lists, StorageList.HISTORY);
                await Clear(lists, StorageList.FAVOURITES);
                // The earlier entries are added back in their read order and without a limit.
                foreach (var id in history)
                {
                    await lists.Add(StorageList.HISTORY, id);
                }
                foreach (var id in favourites)
                {
                    await lists.Add(StorageList.FAVOURITES, id);
                }
            }
        }

        /// <summary>
        /// Reads the list, removes each entry and returns what was read, so the caller can restore
        /// it.
        /// </summary>
        private static async Task<List<int>> Clear(IListStorageService lists, StorageList key)
        {
            var stored = await lists.Read(key);
            foreach (var id in stored)
            {
                await lists.Remove(key, id);
            }
            return stored;
        }
    }
}
