// Stands in for Google Play services Maps' BitmapDescriptorFactory: default markers by hue.
namespace Android.Gms.Maps.Model
{
    public static class BitmapDescriptorFactory
    {
        public const float HueOrange = 30f;
        public const float HueAzure = 210f;

        public static BitmapDescriptor DefaultMarker(float hue)
        {
            return new BitmapDescriptor(hue);
        }
    }
}
