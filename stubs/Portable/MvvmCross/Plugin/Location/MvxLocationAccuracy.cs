// Stands in for MvvmCross's Location plugin accuracy choice.
namespace MvvmCross.Plugin.Location
{
    public enum MvxLocationAccuracy
    {
        Fine,
        Coarse
    }
}
