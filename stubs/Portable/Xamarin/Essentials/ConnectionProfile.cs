// Stands in for Xamarin.Essentials' kinds of network connection.
namespace Xamarin.Essentials
{
    public enum ConnectionProfile
    {
        Unknown,
        Bluetooth,
        Cellular,
        Ethernet,
        WiFi
    }
}
