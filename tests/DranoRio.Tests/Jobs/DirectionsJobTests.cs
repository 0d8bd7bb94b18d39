/*
 * Asks the directions service for routes against the test Directions server and checks the
 * responses delivered to callbacks. One test routes from a fixed coordinate to a station of walk
 * 12; the other rebuilds walk 16's stations into a straight line of copies and checks how many
 * route parts come back and that they join.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DranoRio.Models.Entities.Locations;
using DranoRio.Models.Entities.Stations;
using DranoRio.Services.Interfaces;
using DranoRio.Services.Interfaces.Remote;
using DranoRio.Tests.Core;
using FenbeFen.Plugin.Directions;
using MvvmCross;
using Newtonsoft.Json;
using Xunit;

namespace DranoRio.Tests.Jobs
{
    /// <summary>J25: routes from DirectionsService through RouteMaker and the Directions server.</summary>
    [Collection("App")]
    public class DirectionsJobTests
    {
        public DirectionsJobTests(AppFixture app)
        {
        }

        [Fact]
        public async Task A_route_to_a_station_has_the_distance_and_duration_of_the_way_there()
        {
            var walk = await Mvx.IoCProvider.Resolve<IRemoteService>().GetWalkByID(12, "de", true);
            // The callback is the completion source's SetResult, so awaiting its task waits for
            // the route.
            var route = new TaskCompletionSource<BaseDirectionsResponse>();

            await Mvx.IoCProvider.Resolve<IDirectionsService>().RouteToAsync(new Coordinate { Latitude = 51.0504, Longitude = 13.7373 }, walk.Stations[1], route.SetResult);

            var direction = await route.Task;
            Assert.InRange(direction.Distance, 370, 420);
            Assert.True(direction.EstimatedTime > 0);
            // The route must end at the station's latitude 51.0530, compared to four decimals.
            Assert.Equal(51.0530, direction.Route.Last().Lat, 4);
        }

        /// <summary>
        /// Twelve stops go out as two chained requests, the second starting where the first ends; a
        /// walk with no stations has no route and asks nothing.
        /// </summary>
        [Theory]
        [InlineData(12, true, 2)]
        [InlineData(0, false, 0)]
        public async Task A_walk_route_is_asked_in_parts_that_join(int stops, bool routed, int parts)
        {
            var walk = await Mvx.IoCProvider.Resolve<IRemoteService>().GetWalkByID(16, "de", true);
            var stations = Enumerable.Range(0, stops).Select(i =>
            {
                // A JSON round trip copies the station, so shifting one copy's latitude leaves the
                // others unchanged.
                var station = JsonConvert.DeserializeObject<Station>(JsonConvert.SerializeObject(walk.Stations[0]));
                // Stops step 0.002° north, so twelve of them span 0.022°.
                station.Navigation.Location.Coordinate.Latitude += 0.002 * i;
                return station;
            }).ToList();
            walk.Stations = new System.Collections.ObjectModel.ObservableCollection<Station>(stations);
            var received = new List<BaseDirectionsResponse>();

            Assert.Equal(routed, await Mvx.IoCProvider.Resolve<IDirectionsService>().GetRouteAsync(walk, received.Add));

            await WalkRun.Until(() => received.Count == parts);
            Assert.All(received, part => Assert.NotNull(part));
            if (parts == 2)
            {
                Assert.Equal(received[0].Route.Last().Lat, received[1].Route.First().Lat, 4);
                // 0.022° is about 0.022 × 111000 = 2442 m; the parts' total must lie within 5% of
                // that, 2319.9 to 2564.1 m.
                Assert.InRange(received.Sum(part => part.Distance), 0.022 * 111000 * 0.95, 0.022 * 111000 * 1.05);
            }
            // Navigation is switched on only for a walk that has stops.
            Assert.Equal(stops > 0, walk.Navigation.Settings.IsNavigationEnabled);
        }
    }
}
