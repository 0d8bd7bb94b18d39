/*
 * Checks the Android geofence's distance test on fixed coordinates, including points exactly at
 * the radius.
 */
using Xunit;
using DroidGeoFence = FenbeFen.Plugin.GeoFence.Droid.GeoFence;

namespace DranoRio.Tests.GeoFence
{
    public class GeoFenceTests
    {
        // 0.009° of latitude at 52.52° N is 1001.5 m on the WGS84 ellipsoid.
        [Theory]
        [InlineData(52.5200, 13.4050, 52.5290, 13.4050, 1010, true)]
        [InlineData(52.5200, 13.4050, 52.5290, 13.4050, 995, false)]
        [InlineData(52.5200, 13.4050, 52.5200, 13.4050, 0, true)]
        public void IsInRange_counts_points_up_to_and_at_the_radius(double lat, double lng, double destLat, double destLng, int radius, bool expected)
        {
            Assert.Equal(expected, new DroidGeoFence().IsInRange(lat, lng, destLat, destLng, radius));
        }
    }
}
