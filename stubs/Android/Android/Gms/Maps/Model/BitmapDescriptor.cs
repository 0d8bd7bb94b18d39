// Stands in for Google Play services Maps' BitmapDescriptor: a marker image, here the hue of the
// default marker.
namespace Android.Gms.Maps.Model
{
    public class BitmapDescriptor : Java.Lang.Object
    {
        internal BitmapDescriptor(float hue)
        {
            Hue = hue;
        }

        public float Hue { get; }
    }
}
