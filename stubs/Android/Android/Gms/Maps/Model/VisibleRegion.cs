// Stands in for Google Play services Maps' VisibleRegion: the bounds the camera shows.
namespace Android.Gms.Maps.Model
{
    public class VisibleRegion : Java.Lang.Object
    {
        public VisibleRegion(LatLngBounds latLngBounds)
        {
            LatLngBounds = latLngBounds;
        }

        public LatLngBounds LatLngBounds { get; }
    }
}
