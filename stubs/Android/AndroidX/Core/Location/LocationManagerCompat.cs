// Stands in for AndroidX.Core's LocationManagerCompat.
using Android.Locations;

namespace AndroidX.Core.Location
{
    public static class LocationManagerCompat
    {
        public static bool IsLocationEnabled(LocationManager locationManager)
        {
            return locationManager.IsLocationEnabled;
        }
    }
}
