// Stands in for MvvmCross's Location plugin error codes.
namespace MvvmCross.Plugin.Location
{
    public enum MvxLocationErrorCode
    {
        ServiceUnavailable,
        PermissionDenied,
        PositionUnavailable,
        Timeout
    }
}
