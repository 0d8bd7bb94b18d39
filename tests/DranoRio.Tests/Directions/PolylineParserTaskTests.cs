/*
 * Builds Google-style route models by hand and runs PolylineParserTask on them, checking that
 * legs' distances and durations are summed and that the step polylines become the route points in
 * order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using FenbeFen.Plugin.Directions.Droid.Model;
using FenbeFen.Plugin.Directions.Droid.Tasks;
using Xunit;

namespace DranoRio.Tests.Directions
{
    public class PolylineParserTaskTests
    {
        /// <summary>
        /// One Step per polyline string, with the leg's distance in metres and duration in seconds.
        /// </summary>
        private static Leg Leg(int metres, int seconds, params string[] polylines)
        {
            return new Leg
            {
                distance = new Distance { value = metres },
                duration = new Duration { value = seconds },
                steps = polylines.Select(p => new Step { polyline = new Polyline { points = p } }).ToList()
            };
        }

        [Fact]
        public async Task A_route_becomes_its_points_in_order_with_distance_and_duration_summed_over_the_legs()
        {
            // Sums traced: 1000 + 2500 = 3500 metres and 600 + 1500 = 2100 seconds. The assertions
            // expect four points, the point shared by both legs appearing twice, and the same four
            // in PolylineOptions.
            var route = new Route { legs = new List<Leg> { Leg(1000, 600, "_p~iF~ps|U_ulLnnqC"), Leg(2500, 1500, "_flwFn`faV_mqNvxq`@") } };

            var response = await new PolylineParserTask().ExecuteAsync(route);

            Assert.Equal(3500, response.Distance);
            Assert.Equal(2100, response.EstimatedTime);
            Assert.Equal(new[] { "38.5,-120.2", "40.7,-120.95", "40.7,-120.95", "43.252,-126.453" }, response.Route.Select(p => p.ToString()));
            Assert.Equal(4, response.PolylineOptions.Points.Count);
        }

        [Fact]
        public async Task A_step_without_points_discards_the_whole_route()
        {
            // The second step has empty points, so the whole result is null although the first
            // step has points.
            var route = new Route { legs = new List<Leg> { Leg(1000, 600, "_p~iF~ps|U", "") } };

            Assert.Null(await new PolylineParserTask().ExecuteAsync(route));
        }
    }
}
