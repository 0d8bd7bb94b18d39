// Stands in for Xamarin.Essentials' distance units.
namespace Xamarin.Essentials
{
    public enum DistanceUnits
    {
        Kilometers,
        Miles
    }
}
