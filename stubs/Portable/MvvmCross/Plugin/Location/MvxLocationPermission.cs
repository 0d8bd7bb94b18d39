// Stands in for MvvmCross's Location plugin permission states.
namespace MvvmCross.Plugin.Location
{
    public enum MvxLocationPermission
    {
        Unknown,
        Denied,
        Granted
    }
}
