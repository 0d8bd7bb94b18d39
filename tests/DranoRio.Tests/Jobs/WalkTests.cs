/*
 * Drives a walk through its view models, from start to finish, using the shared "App" fixture.
 * Every test first calls StartAsync, sometimes with a starting station or branding. It then finds
 * the view models on screen with Shown, runs their commands, and checks the walk's destination,
 * visited and disabled stations, the pages shown and the analytics hits read back with HitAsync.
 * Tests that depend on distance set the position with MoveTo before starting. Effects that arrive
 * later are awaited with Until on a condition, so reads happen only once the view model has caught
 * up.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using DranoRio.Droid.Views.WalkView;
using DranoRio.Droid.Views.WalkView.Fragments;
using DranoRio.Enumeration.Enums;
using DranoRio.Framework.Navigation.Parameters;
using DranoRio.Services.Interfaces;
using DranoRio.Tests.Core;
using DranoRio.ViewModels.Search.Preview;
using DranoRio.ViewModels.Web;
using DranoRio.ViewModels.WalkView;
using DranoRio.ViewModels.WalkView.Fragments;
using DranoRio.ViewModels.WalkView.Fragments.Station;
using DranoRio.ViewModels.WalkView.Fragments.Station.Media;
using DranoRio.ViewModels.WalkView.Fragments.Target;
using MediaManager.Library;
using MediaManager.Player;
using MvvmCross;
using Xunit;
using static DranoRio.Tests.Jobs.WalkRun;

namespace DranoRio.Tests.Jobs
{
    /// <summary>J11: doing a walk, from its start to its end, on the view-model side.</summary>
    [Collection("App")]
    public class WalkTests
    {
        /// <summary>
        /// One fixture instance is shared by every test class in the "App" collection, so storage
        /// such as the history list is not reset between tests.
        /// </summary>
        private readonly AppFixture _app;

        public WalkTests(AppFixture app)
        {
            _app = app;
        }

        [Fact]
        public async Task Starting_a_walk_records_it_in_the_history_and_asks_for_the_target()
        {
            // Started without a stationId, walk 12's destination is 101.
            var walk = await StartAsync(_app, 12);

            Assert.Equal(101, walk.Destination.Uid);
            Assert.NotNull(Shown<SelectTargetViewModel>(_app));
            // Last() is used rather than a single entry because earlier tests in the shared
            // fixture may have added walks to the history.
            Assert.Equal(12, (await Mvx.IoCProvider.Resolve<IListStorageService>().Read(StorageList.HISTORY)).Last());
            // The Start event for this walk must carry the walk's dimension values; the test
            // checks only that they appear in the hit.
            var hit = await HitAsync(_app, "e_a=Start&e_n=Altstadt-Rundgang");
            Assert.Contains("dimension2=altstadt-rundgang", hit);
            Assert.Contains("dimension3=9", hit);
        }

        [Fact]
        public async Task A_station_chosen_from_the_list_opens_in_the_pager_and_a_fixed_order_disables_the_later_ones()
        {
            // With branding 5, walk 14 starts with 104 and 105 disabled. Choosing 102 must enable
            // 104 and leave only 105 disabled.
            var walk = await StartAsync(_app, 14, brandingId: 5);
            Assert.Equal(new[] { 104, 105 }, walk.Walk.Navigation.DisabledStations.Select(s => s.Uid));
            // The target list only becomes a shown view model after this command, so it must run
            // before the list is looked up.
            await Shown<SelectTargetViewModel>(_app).ShowInitialViewModelsCommand.ExecuteAsync();

            Shown<TargetListViewModel>(_app).SelectedStationViewCommand.Execute(walk.Walk.Stations[0]);

            // The pager opens on the chosen station, and as the first station of the fixed order
            // it has no enabled previous station.
            Assert.Equal(102, Shown<StationPagerViewModel>(_app).CurrentViewedStation.Uid);
            Assert.Equal(new[] { 105 }, walk.Walk.Navigation.DisabledStations.Select(s => s.Uid));
            Assert.True(Shown<StationPagerViewModel>(_app).IsPreviousStationDisabled);
        }

        [Fact]
        public async Task The_map_offers_the_station_in_range_and_opens_it_visited()
        {
            // The position is set before the walk starts, so the map's offered station is worked
            // out from it.
            MoveTo("51.0530,13.7411");
            var walk = await StartAsync(_app, 12);
            await Shown<SelectTargetViewModel>(_app).ShowInitialViewModelsCommand.ExecuteAsync();
            var map = Shown<TargetMapViewModel>(_app);

            // NFStation is the station the map offers for this position; here it is 102. Its
            // command must also mark the destination visited.
            Assert.Equal(102, map.NFStation.Uid);
            map.NavigateViewNFStationCommand.Execute();

            Assert.True(walk.Destination.IsVisited);
            Assert.Equal(102, Shown<StationPagerViewModel>(_app).CurrentViewedStation.Uid);
            // Directions are filled in after the station opens, so the count is awaited before the
            // first route's distance is read.
            await Until(() => map.Directions.Count == 1);
            Assert.True(map.Directions[0].Distance > 0);
        }

        [Fact]
        public async Task Navigating_routes_to_the_station_and_arriving_in_range_marks_it_visited()
        {
            MoveTo("51.0600,13.7300");
            var walk = await StartAsync(_app, 12);
            // Starting from a position away from the station, navigation must produce a direction
            // whose distance lies between 1000 and 3000.
            walk.NavigateTargetStationCommand.Execute(null);
            var navigate = Shown<NavigateViewModel>(_app);

            await Until(() => navigate.Direction != null);
            Assert.InRange(navigate.Direction.Distance, 1000, 3000);
            // Moving into range must open the station pager on its own, mark the destination
            // visited and send the Navigation Complete event.
            MoveTo("51.0504,13.7374");
            await Until(() => Shown<StationPagerViewModel>(_app) != null);

            Assert.True(walk.Destination.IsVisited);
            Assert.Contains("e_c=Navigation&e_a=Complete", await HitAsync(_app, "e_a=Complete"));
        }

        /// <summary>
        /// From the first station 101, next gives 102 and previous gives 103, so going back from
        /// the first station wraps to the last one.
        /// </summary>
        [Theory]
        [InlineData(true, 102)]
        [InlineData(false, 103)]
        public async Task The_pager_goes_to_the_next_or_previous_station_around_the_ends(bool forward, int station)
        {
            await StartAsync(_app, 12, stationId: 101);
            var pager = Shown<StationPagerViewModel>(_app);

            (forward ? pager.GoToNextStationCommand : pager.GoToPreviousStationCommand).Execute();

            Assert.Equal(station, pager.CurrentViewedStation.Uid);
            // The pager and the station page it hosts must agree on the station.
            Assert.Equal(station, Shown<StationViewModel>(_app).Target.Station.Uid);
        }

        [Fact]
        public async Task The_station_pages_show_its_information_images_audio_and_video()
        {
            await StartAsync(_app, 12, stationId: 101);
            await Shown<StationPagerViewModel>(_app).NavigateToStationCommand.ExecuteAsync();
            var station = Shown<StationViewModel>(_app);
            // Station 101 has four visible content areas: information, images, audio and video.
            Assert.Equal(4, station.VisibleContentAreas.Count);
            Assert.Equal("Marktplatz", Shown<StationInformationViewModel>(_app).Target.Station.Translation.Title);

            var messenger = Mvx.IoCProvider.Resolve<MvvmCross.Plugin.Messenger.IMvxMessenger>();
            foreach (var tab in new[] { StationViewTabBarItem.IMAGES, StationViewTabBarItem.AUDIO, StationViewTabBarItem.VIDEO })
            {
                // One change request is published per tab. Waiting for the video view model, the
                // last tab asked for, means all three pages have been shown.
                messenger.Publish(new Framework.Messages.StationViewChangeRequestMessage(this, tab));
            }
            await Until(() => Shown<StationVideoViewModel>(_app) != null);

            Assert.EndsWith("media/station-1.png", Shown<StationImageViewModel>(_app).CurrentSelected.File.RemoteUrl);
            var audio = Shown<StationAudioViewModel>(_app);
            IMediaItem played = null;
            // The handler is attached before playing so the item handed to the media manager is
            // captured. If the event never fires, played stays null and the next checks fail.
            audio.MediaManager.MediaItemChanged += (sender, e) => played = e.MediaItem;
            await audio.PlayPauseCommand.ExecuteAsync();
            Assert.True(audio.IsPlaying);
            Assert.Equal(("Marktplatz", _app.Server.BaseUrl + "media/audio.mp3"), (played.Title, played.MediaUri));
            // Waiting for the position to move past zero makes sure playback really ran before it
            // is paused and stopped, and Stop must then reset the position to zero.
            await Until(() => audio.MediaManager.Position > TimeSpan.Zero);
            await audio.PlayPauseCommand.ExecuteAsync();
            Assert.False(audio.IsPlaying);
            await audio.StopCommand.ExecuteAsync();
            Assert.Equal((MediaPlayerState.Stopped, TimeSpan.Zero), (audio.MediaManager.State, audio.MediaManager.Position));
            await Shown<StationVideoViewModel>(_app).NavigateToVideoClient.ExecuteAsync();
            Assert.Equal("https://video.example/embed/marktplatz", Shown<WebClientViewModel>(_app).RequestUrl);
        }

        /// <summary>
        /// The walk's page on screen is the one asked for last: after the station pager, each drawer
        /// page is left alone in FragmentView, and the station chosen again leaves the pager alone.
        /// </summary>
        [Fact]
        public async Task The_page_asked_for_last_is_the_walks_only_page()
        {
            var walk = await StartAsync(_app, 12, stationId: 101);
            // Lists the page types hosted by this walk, leaving out entries whose ContainerId is
            // 0.
            Type[] Pages() => _app.Views.Presenter.ShownViews.Where(v => v.Host?.ViewModel == walk && v.ContainerId != 0).Select(v => v.ViewType).ToArray();

            foreach (var (command, page) in new[] { (walk.NavigateInformationCommand, typeof(InformationView)),
                (walk.NavigateChangeTargetStationCommand, typeof(SelectTargetView)), (walk.NavigateCompletedCommand, typeof(FinishView)) })
            {
                // The pager is reopened before each drawer page, so each page is checked as
                // replacing the pager rather than another drawer page.
                walk.NavigateViewTargetStationCommand.Execute(null);
                await Until(() => Pages().SequenceEqual(new[] { typeof(StationPagerView) }));
                command.Execute(null);
                await Until(() => Pages().SequenceEqual(new[] { page }));
            }
        }

        [Theory]
        [InlineData("dradenex://open?walk=12&station=103", true, 103, null)]
        [InlineData("dradenex://open?walk=12", false, 101, "Bereits gestartet")]
        [InlineData("dradenex://open?nothing=1", false, 101, "Unbekannter Code")]
        public async Task The_in_walk_scan_jumps_to_a_station_of_this_walk_and_refuses_the_same_walk_or_a_bad_code(string code, bool handled, int destination, string banner)
        {
            // The three rows are tested in turn. A code naming a station of walk 12 jumps to it. A
            // code naming walk 12 alone is refused with a banner and leaves the destination at
            // 101. A code without a walk is refused with another banner.
            var walk = await StartAsync(_app, 12, stationId: 101);
            walk.NavigateQRScanCommand.Execute(null);
            var scan = Shown<ScanViewModel>(_app);

            Assert.Equal(handled, await scan.ProcessMetaValue(code));

            Assert.Equal(destination, walk.Destination.Uid);
            Assert.Equal(banner, _app.Banner());
        }

        [Fact]
        public async Task The_in_walk_scan_of_another_walk_previews_it_and_switches_to_it()
        {
            var walk = await StartAsync(_app, 12, stationId: 101);
            walk.NavigateQRScanCommand.Execute(null);
            // The task is held without being awaited while the preview is shown and started, and
            // is awaited only afterwards.
            var scanned = Shown<ScanViewModel>(_app).ProcessMetaValue("dradenex://open?walk=16");

            await Until(() => Shown<WalkPreviewViewModel>(_app) != null);
            Shown<WalkPreviewViewModel>(_app).StartCommand.Execute(null);

            Assert.True(await scanned);
            // The same walk view model switches to walk 16, whose destination becomes 108.
            await Until(() => walk.Walk.Uid == 16);
            Assert.Equal(108, walk.Destination.Uid);
        }

        [Fact]
        public async Task The_walk_information_opens_the_walks_website()
        {
            var walk = await StartAsync(_app, 12, stationId: 101);
            walk.NavigateInformationCommand.Execute(null);
            var information = Shown<InformationViewModel>(_app);

            information.NavigateWebViewCommand.Execute(null);

            // Web page creation comes after the command, so its request URL is awaited. The
            // Information page hit must then carry the walk's encoded information path.
            await Until(() => Shown<WebPageViewModel>(_app)?.Client.RequestUrl == "https://www.musterhausen.example/altstadt");
            Assert.Contains("url=%2Fwalks%2Faltstadt-rundgang%2Fde%2Finformation", await HitAsync(_app, "action_name=Information"));
        }

        [Fact]
        public async Task The_language_chosen_in_its_dialog_translates_the_walk_and_its_stations()
        {
            var walk = await StartAsync(_app, 12, stationId: 101);

            // Each answer is fed to the language dialog. The first pass picks item 1 and then
            // cancels, so the title is still German at the start of the second pass. The second
            // pass confirms, which leads to the English titles checked after the loop.
            foreach (var answer in new[] { "1\nAbbrechen\n", "1\ny\n" })
            {
                Assert.Equal("Altstadt-Rundgang", walk.Walk.Translation.Title);
                // The view count is taken first so WaitFor looks only at views shown after it, and
                // does not pick up the selector from the first pass.
                var since = _app.Views.Shown.Count;
                // The cast exposes the task of the change. It is awaited only after the dialog has
                // been answered, because the dialog must be answered first.
                var changed = ((MvvmCross.Commands.IMvxAsyncCommand)walk.ChangeTranslation).ExecuteAsync();
                var selector = await _app.Views.WaitFor<LanguageSelectorViewModel>(since);
                // The view is built by hand around the waited-for view model so that its dialog
                // can be created and shown.
                var dialog = (Android.App.AlertDialog)new LanguageSelectorView { ViewModel = selector }.OnCreateDialog(null);
                Assert.Contains("0 [x] Deutsch", await _app.Output(() => Task.Run(dialog.Show), answer));
                await changed;
            }

            Assert.Equal("Old Town Walk", walk.Walk.Translation.Title);
            Assert.Equal("Market Square", walk.Destination.Translation.Title);
        }

        [Fact]
        public async Task Finishing_shows_the_finish_page_and_exiting_closes_the_walk()
        {
            var walk = await StartAsync(_app, 12, stationId: 101);

            // Completing must mark the walk closed and show the finish page. Close must then close
            // the walk view model and send a Close event carrying the walk's name.
            walk.NavigateCompletedCommand.Execute(null);
            Assert.True(walk.IsWalkClosed);
            Assert.NotNull(Shown<FinishViewModel>(_app));
            walk.CloseCommand.Execute(null);

            Assert.Contains(walk, _app.Views.Closed);
            Assert.Contains("e_n=Altstadt-Rundgang", await HitAsync(_app, "e_a=Close"));
        }
    }
}
