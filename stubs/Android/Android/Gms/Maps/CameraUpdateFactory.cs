// Stands in for Google Play services Maps' CameraUpdateFactory.
using Android.Gms.Maps.Model;

namespace Android.Gms.Maps
{
    public static class CameraUpdateFactory
    {
        public static CameraUpdate NewCameraPosition(CameraPosition cameraPosition)
        {
            return new CameraUpdate(cameraPosition.Target, cameraPosition.Zoom, null);
        }

        public static CameraUpdate NewLatLngZoom(LatLng latLng, float zoom)
        {
            return new CameraUpdate(latLng, zoom, null);
        }

        /// <summary>
        /// The padding is in pixels; the map has no size here, so it does not change the fit.
        /// </summary>
        public static CameraUpdate NewLatLngBounds(LatLngBounds bounds, int padding)
        {
            return new CameraUpdate(null, 0, bounds);
        }
    }
}
