// Stands in for Google Play services Maps' UiSettings: it keeps the switches.
namespace Android.Gms.Maps
{
    public class UiSettings : Java.Lang.Object
    {
        public bool MapToolbarEnabled { get; set; } = true;

        public bool MyLocationButtonEnabled { get; set; } = true;
    }
}
