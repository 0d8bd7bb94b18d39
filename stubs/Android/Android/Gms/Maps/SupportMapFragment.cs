// Stands in for Google Play services Maps' SupportMapFragment: it holds one map and hands it over
// at once, as there is nothing to load.
namespace Android.Gms.Maps
{
    public class SupportMapFragment : AndroidX.Fragment.App.Fragment
    {
        private readonly GoogleMap _map = new GoogleMap();

        public void GetMapAsync(IOnMapReadyCallback callback)
        {
            callback.OnMapReady(_map);
        }
    }
}
