// Stands in for Mono.Android's Android.Locations.LocationManager. The device's location service is
// switched on unless the device setting MvxSettingsLocationWatcher.EnabledKey
// ("device.location.enabled", beside the position) is "false".
using MvvmCross.Plugin.Location;

namespace Android.Locations
{
    public class LocationManager : Java.Lang.Object
    {
        public bool IsLocationEnabled => MvxSettingsLocationWatcher.IsEnabled;
    }
}
