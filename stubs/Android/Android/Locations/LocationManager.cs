// Stands in for Mono.Android's Android.Locations.LocationManager. The stand-in device has its
// location service switched on unless a caller turns it off.
namespace Android.Locations
{
    public class LocationManager : Java.Lang.Object
    {
        public bool IsLocationEnabled { get; set; } = true;
    }
}
