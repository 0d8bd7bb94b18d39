/*
 * Reports on Android whether location services are turned on. It gets the system LocationManager
 * on first use and asks AndroidX's LocationManagerCompat whether location is enabled.
 */
using Android.App;
using Android.Content;
using Android.Locations;
using AndroidX.Core.Location;

namespace FenbeFen.Plugin.GeoLocator.Droid
{
    public class GeoLocator : IGeoLocator
    {
        LocationManager locationManager;
        LocationManager Manager
        {
            get
            {
                // Resolved once from the application context; later reads reuse the cached
                // instance.
                if (locationManager is null)
                {
                    locationManager = (LocationManager)Application.Context.GetSystemService(Context.LocationService);
                }
                return locationManager;
            }
        }

        /// <summary>
        /// Gets a boolean value that indicates if the service that provides location data is enabled.
        /// </summary>
        public bool IsServiceEnabled
        {
            get
            {
                try
                {
                    return LocationManagerCompat.IsLocationEnabled(Manager);
                }
                catch (System.Exception)
                {
                    // Any exception raised by the check is reported as disabled instead of
                    // reaching the caller.
                    return false;
                }
            }
        }
    }
}
