// Stands in for Google Play services Maps' CameraUpdate: where the camera goes, either a target at
// a zoom or bounds to fit.
using Android.Gms.Maps.Model;

namespace Android.Gms.Maps
{
    public class CameraUpdate : Java.Lang.Object
    {
        internal CameraUpdate(LatLng target, float zoom, LatLngBounds bounds)
        {
            Target = target;
            Zoom = zoom;
            Bounds = bounds;
        }

        public LatLng Target { get; }

        public float Zoom { get; }

        public LatLngBounds Bounds { get; }
    }
}
