/*
 * Registers with MvvmCross IoC an Android check of whether two coordinates lie within a radius,
 * using the platform's distance calculation.
 */
using Android.Locations;
using MvvmCross;
using MvvmCross.Plugin;

namespace FenbeFen.Plugin.GeoFence.Droid
{
    [MvxPlugin]
    public class Plugin : IMvxPlugin
    {
        public void Load()
        {
            Mvx.IoCProvider.RegisterSingleton<IGeoFence>(() => new GeoFence());
        }
    }

    public class GeoFence : IGeoFence
    {
        public bool IsInRange(double sourceLat, double sourceLng, double destLat, double destLng, int radius)
        {
            var distance = new float[1];
            // DistanceBetween writes the distance in meters into slot zero, so radius is meters;
            // exactly on the boundary counts as in range.
            Location.DistanceBetween(sourceLat, sourceLng, destLat, destLng, distance);
            return distance[0] <= radius;
        }
    }
}
