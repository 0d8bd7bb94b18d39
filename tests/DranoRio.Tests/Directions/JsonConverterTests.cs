/*
 * Checks the Json.NET converters of the directions plugin: a MapLocation is written as lat and lng
 * strings in invariant form and read back equal, including values small enough for exponent
 * notation, and a directions response round-trips its route, distance and time.
 */
using System.Globalization;
using FenbeFen.Plugin.Directions.Request;
using Newtonsoft.Json;
using Xunit;

namespace DranoRio.Tests.Directions
{
    public class JsonConverterTests
    {
        [Fact]
        public void MapLocation_is_written_as_invariant_strings_and_read_back()
        {
            var json = JsonConvert.SerializeObject(new MapLocation(-33.865143, 151.2099));

            // Numbers are quoted strings with a dot separator, not JSON numbers.
            Assert.Equal("{\"lat\":\"-33.865143\",\"lng\":\"151.2099\"}", json);
            Assert.Equal(new MapLocation(-33.865143, 151.2099), JsonConvert.DeserializeObject<MapLocation>(json));
        }

        [Fact]
        public void MapLocation_below_0_0001_is_read_back_as_written()
        {
            // Plain double formatting writes values this small in exponent form such as 1E-05; the
            // read value must still equal the written one.
            var location = new MapLocation(0.00001, -0.00005);

            Assert.Equal(location, JsonConvert.DeserializeObject<MapLocation>(JsonConvert.SerializeObject(location)));
        }

        [Fact]
        public void Direction_is_read_back_as_written()
        {
            var culture = CultureInfo.CurrentCulture;
            // The current culture is set here and restored in finally, so other tests keep theirs.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                var route = new[] { new MapLocation(52.5, 13.4), new MapLocation(52.51, 13.41) };

                var json = JsonConvert.SerializeObject(new TestDirectionsResponse(route, 1534.5, 610));
                var read = JsonConvert.DeserializeObject<TestDirectionsResponse>(json);

                Assert.Equal(route, read.Route);
                Assert.Equal(1534.5, read.Distance);
                Assert.Equal(610, read.EstimatedTime);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
