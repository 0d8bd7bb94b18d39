// Stands in for Xamarin.Essentials' DeviceInfo: the platform is this machine's operating system.
using System.Runtime.InteropServices;

namespace Xamarin.Essentials
{
    public static class DeviceInfo
    {
        public static DevicePlatform Platform => DevicePlatform.Create(RuntimeInformation.OSDescription);
    }
}
