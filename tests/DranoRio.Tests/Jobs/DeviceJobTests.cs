using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Locations;
using Android.Views;
using DranoRio.Framework.Messages;
using DranoRio.Services.Interfaces;
using DranoRio.Tests.Core;
using DranoRio.Utils.Extensions;
using DranoRio.ViewModels.WalkView.Fragments;
using DranoRio.ViewModels.WalkView.Fragments.Station;
using DranoRio.ViewModels.WalkView.Fragments.Target;
using FenbeFen.Plugin.Referrer;
using FenbeFen.Plugin.SettingsDialog;
using MvvmCross;
using MvvmCross.Plugin.Messenger;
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

        [Fact]
        public async Task With_location_off_the_settings_dialog_opens_and_with_it_on_positions_arrive()
        {
            var device = (LocationManager)Application.Context.GetSystemService(Context.LocationService);
            var location = Mvx.IoCProvider.Resolve<ILocationService>();
            var dialog = (FenbeFen.Plugin.SettingsDialog.Droid.SettingsDialog)Mvx.IoCProvider.Resolve<ISettingsDialog>();
            LocationMessage position = null;
            using var token = Mvx.IoCProvider.Resolve<IMvxMessenger>().Subscribe<LocationMessage>(m => position = m);
            MoveTo("51.0504,13.7373");

            device.IsLocationEnabled = false;
            await location.RequestPermissionCommand.ExecuteAsync();
            Assert.True(dialog.Alert.IsShowing);
            device.IsLocationEnabled = true;
            location.Start();
            location.Stop();

            Assert.False(dialog.Alert.IsShowing);
            Assert.Equal(13.7373, position.Location.Longitude);
        }

        /// <summary>J26: the map offers a station only while the position is within its radius.</summary>
        [Theory]
        [InlineData("51.0504,13.7375", true)]
        [InlineData("51.0509,13.7373", false)]
        public async Task The_geofence_finds_the_station_in_range(string position, bool inRange)
        {
            MoveTo(position);
            var walk = await StartAsync(_app, 12);
            await Shown<SelectTargetViewModel>(_app).ShowInitialViewModelsCommand.ExecuteAsync();
            var map = Appear(Shown<TargetMapViewModel>(_app));

            map.NavigateViewNFStationCommand.Execute();
            map.ViewDestroy();

            Assert.Equal(inRange, map.IsUserNearStation);
            Assert.Equal(inRange, walk.Destination.IsVisited);
            Assert.Equal(inRange, Shown<StationPagerViewModel>(_app) != null);
        }

        [Fact]
        public async Task The_screen_is_kept_on_while_navigating()
        {
            MoveTo("51.0600,13.7300");
            var walk = await StartAsync(_app, 12, stationId: 101);
            walk.NavigateTargetStationCommand.Execute(null);
            var navigate = Appear(Shown<NavigateViewModel>(_app));

            Assert.Equal(WindowManagerFlags.KeepScreenOn, _app.TopActivity.Window.Flags);
            navigate.ViewDisappearing();
            navigate.ViewDestroy();

            Assert.Equal(0, (int)_app.TopActivity.Window.Flags);
        }

        [Fact]
        public async Task The_install_referrer_is_none_when_the_store_knows_none()
        {
            Assert.Null(await Mvx.IoCProvider.Resolve<IReferrer>().Get());
        }
    }
}
