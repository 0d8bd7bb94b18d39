/*
 * Drives device-facing plugins from inside the running app: network access toggled through
 * Xamarin.Essentials, the notification banner, location enablement held in a settings key,
 * simulated positions for the geofence and the screen-on flag, and the install referrer read from
 * settings. Most tests start a walk or open the map through WalkRun helpers and read the banner
 * and the top activity through the shared fixture. Tests that change network access, the top
 * activity or a settings key restore it in a finally block, so later tests in the App collection
 * start from the same state.
 */
using System.Linq;
using System.Threading.Tasks;
using Acr.Settings;
using Android.App;
using Android.Provider;
using Android.Views;
using Android.Widget;
using Com.Android.Installreferrer.Api;
using DranoRio.Tests.Core;
using DranoRio.Utils.Extensions;
using DranoRio.ViewModels.WalkView.Fragments;
using DranoRio.ViewModels.WalkView.Fragments.Station;
using DranoRio.ViewModels.WalkView.Fragments.Target;
using FenbeFen.Plugin.Notifications;
using FenbeFen.Plugin.Notifications.Enums;
using FenbeFen.Plugin.Referrer;
using MvvmCross;
using MvvmCross.Platforms.Android;
using MvvmCross.Plugin.Location;
using Xamarin.Essentials;
using Xunit;
using static DranoRio.Tests.Jobs.WalkRun;

namespace DranoRio.Tests.Jobs
{
    /// <summary>J23, J24, J26-J28: the device plugins as the walk and the start use them.</summary>
    [Collection("App")]
    public class DeviceJobTests
    {
        private readonly AppFixture _app;

        public DeviceJobTests(AppFixture app)
        {
            _app = app;
        }

        [Fact]
        public async Task Going_offline_in_a_walk_shows_the_network_banner_and_coming_back_dismisses_it()
        {
            try
            {
                await StartAsync(_app, 12, stationId: 101);

                // Setting network access is enough to raise the banner; the assertion follows
                // directly with no wait.
                Connectivity.NetworkAccess = NetworkAccess.None;
                Assert.Equal("NoConnectionTitle".Localize(string.Empty, "NetworkService"), _app.Banner());
                Connectivity.NetworkAccess = NetworkAccess.Internet;
                Assert.Null(_app.Banner());
            }
            finally
            {
                Connectivity.NetworkAccess = NetworkAccess.Internet;
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void A_banner_asked_on_top_is_placed_on_top_also_on_an_activity_without_fragments(bool plainActivity)
        {
            var top = (MvxAndroidCurrentTopActivity)Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>();
            var activity = top.Activity;
            // For one case a bare Activity becomes the top activity, so the banner has to be
            // placed without any fragments.
            top.Activity = plainActivity ? new Activity() : activity;
            try
            {
                Mvx.IoCProvider.Resolve<INotificationService>().Show("A", position: Position.TOP);

                Assert.Equal("A", _app.Banner());
                var content = (ViewGroup)_app.TopActivity.FindViewById(Android.Resource.Id.Content);
                // The banner is the last child added to the content view, and its layout gravity
                // must be Top.
                Assert.Equal(GravityFlags.Top, ((FrameLayout.LayoutParams)content.GetChildAt(content.ChildCount - 1).LayoutParameters).Gravity);
            }
            finally
            {
                _app.DismissBanner();
                top.Activity = activity;
            }
        }

        /// <summary>
        /// J24: the map search's location request (its layout's button), answered with the settings
        /// dialog's positive button.
        /// </summary>
        [Fact]
        public async Task With_location_off_the_settings_dialog_opens_and_with_it_on_positions_arrive()
        {
            // The setting holds the string false, which the location watcher reads as location
            // switched off.
            CrossSettings.Current.Set(MvxSettingsLocationWatcher.EnabledKey, "false");
            var map = await OpenMapAsync(_app);
            try
            {
                // The y answers the settings dialog with its positive button; the captured output
                // holds the StartActivity line.
                var output = await _app.Output(() => map.LocationService.RequestPermissionCommand.ExecuteAsync(), "y\n");

                Assert.Equal("DisabledTitle".Localize(source: "LocationService"), _app.Banner());
                // The second word of the one StartActivity line must be the location-source
                // settings action.
                Assert.Equal(Settings.ActionLocationSourceSettings, Assert.Single(output.Split('\n'), l => l.StartsWith("StartActivity")).Split(' ')[1]);
                Assert.Empty(map.Walks);

                CrossSettings.Current.Set(MvxSettingsLocationWatcher.EnabledKey, "true");
                // Switching the setting back on lets positions arrive, after which the map lists
                // walk 12.
                await Until(() => map.Walks.Count > 0);
                Assert.Equal(new[] { 12 }, map.Walks.Select(w => w.Uid));
            }
            finally
            {
                CrossSettings.Current.Set(MvxSettingsLocationWatcher.EnabledKey, "true");
                await map.CloseCommand.ExecuteAsync();
            }
        }

        /// <summary>J26: the map offers a station only while the position is within its radius.</summary>
        [Theory]
        [InlineData("51.0504,13.7375", true)]
        [InlineData("51.0509,13.7373", false)]
        public async Task The_geofence_finds_the_station_in_range(string position, bool inRange)
        {
            // The two positions are about 57 m apart; only the first is within the station's
            // radius, which decides the visited flag and whether the station pager opens.
            MoveTo(position);
            var walk = await StartAsync(_app, 12);
            await Shown<SelectTargetViewModel>(_app).ShowInitialViewModelsCommand.ExecuteAsync();
            var map = Shown<TargetMapViewModel>(_app);

            map.NavigateViewNFStationCommand.Execute();

            Assert.Equal(inRange, map.IsUserNearStation);
            Assert.Equal(inRange, walk.Destination.IsVisited);
            Assert.Equal(inRange, Shown<StationPagerViewModel>(_app) != null);
        }

        /// <summary>J27: the walk's window is kept on while navigating, until arriving or the drawer's exit.</summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public async Task The_screen_is_kept_on_while_navigating_until_arriving_or_exiting_the_walk(bool exit)
        {
            MoveTo("51.0600,13.7300");
            var walk = await StartAsync(_app, 12);
            walk.NavigateTargetStationCommand.Execute(null);
            var window = _app.TopActivity.Window;
            // Equal rather than a flag test: KeepScreenOn must be the only window flag while
            // navigating.
            Assert.Equal(WindowManagerFlags.KeepScreenOn, window.Flags);

            if (exit)
            {
                // The last menu item is taken as the drawer's exit entry.
                walk.MenuItems.Last().ActionLink.Execute(null);
            }
            else
            {
                // This position is next to the in-range one above, so the walk counts as arrived.
                MoveTo("51.0504,13.7374");
            }

            await Until(() => window.Flags == 0);
        }

        [Fact]
        public async Task The_install_referrer_is_none_when_the_store_knows_none_and_is_read_on_each_call()
        {
            // With no referrer stored, Get yields null.
            Assert.Null(await Mvx.IoCProvider.Resolve<IReferrer>().Get());
            CrossSettings.Current.Set(InstallReferrerClient.ReferrerKey, "referrer=an.museum");
            try
            {
                // Get returns only the value of the referrer parameter, read anew on this call.
                Assert.Equal("an.museum", await Mvx.IoCProvider.Resolve<IReferrer>().Get());
            }
            finally
            {
                _app.ForgetSettings(InstallReferrerClient.ReferrerKey);
            }
        }
    }
}
