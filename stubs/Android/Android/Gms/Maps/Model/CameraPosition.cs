// Stands in for Google Play services Maps' CameraPosition: where the camera looks, and how close.
namespace Android.Gms.Maps.Model
{
    public class CameraPosition : Java.Lang.Object
    {
        public CameraPosition(LatLng target, float zoom)
        {
            Target = target;
            Zoom = zoom;
        }

        public LatLng Target { get; }

        public float Zoom { get; }
    }
}
