using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Acr.Settings;
using DranoRio.Services.Implementations.Remote;
using DranoRio.Services.Interfaces.Offline;
using DranoRio.Services.Interfaces.Remote;
using DranoRio.Tests.Core;
using MvvmCross;
using Xunit;

namespace DranoRio.Tests.Jobs
{
    /// <summary>The rules a walk rests on: its stations, and a stored walk without the network.</summary>
    [Collection("App")]
    public class WalkRuleTests
    {
        private readonly AppFixture _app;

        public WalkRuleTests(AppFixture app)
        {
            _app = app;
        }

        [Fact]
        public async Task A_stored_walk_is_done_with_its_stations_and_media_without_the_network()
        {
            await Mvx.IoCProvider.Resolve<IOfflineStorageService>().StoreAsync(12, "en");
            var backend = CrossSettings.Current.Get<string>(BaseService.BASE_URL_KEY);
            CrossSettings.Current.Set(BaseService.BASE_URL_KEY, "http://127.0.0.1:9/");
            try
            {
                var walk = await WalkRun.StartAsync(_app, 12, "en");

                Assert.Equal(new[] { 101, 102, 103 }, walk.Walk.Stations.Select(s => s.Uid));
                Assert.True(File.Exists(walk.Walk.Stations[0].Translation.Media.Images[0].File.Resource));
            }
            finally
            {
                CrossSettings.Current.Set(BaseService.BASE_URL_KEY, backend);
            }
        }
    }
}
