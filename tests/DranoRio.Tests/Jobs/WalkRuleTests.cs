/*
 * Checks that walk 12, stored in English, starts with the network off and finds its stations and
 * images on disk.
 */
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using DranoRio.Services.Interfaces.Offline;
using DranoRio.Tests.Core;
using MvvmCross;
using Xamarin.Essentials;
using Xunit;

namespace DranoRio.Tests.Jobs
{
    /// <summary>A walk stored for offline use is done without the network.</summary>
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
            // Storing needs the network, so it runs before the network is cut.
            await Mvx.IoCProvider.Resolve<IOfflineStorageService>().StoreAsync(12, "en");
            Connectivity.NetworkAccess = NetworkAccess.None;
            try
            {
                var walk = await WalkRun.StartAsync(_app, 12, "en");

                Assert.Equal(new[] { 101, 102, 103 }, walk.Walk.Stations.Select(s => s.Uid));
                // The first station's first image resolves to a file that exists on disk.
                Assert.True(File.Exists(walk.Walk.Stations[0].Translation.Media.Images[0].File.Resource));
            }
            finally
            {
                // NetworkAccess is shared by all tests, so it is restored even when an assertion
                // fails.
                Connectivity.NetworkAccess = NetworkAccess.Internet;
            }
        }
    }
}
