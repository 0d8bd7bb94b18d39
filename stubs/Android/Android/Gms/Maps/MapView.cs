// Stands in for Google Play services Maps' MapView: a view holding one map, which it hands over at
// once, as there is nothing to load. Its lifecycle calls change nothing here.
using Android.OS;

namespace Android.Gms.Maps
{
    public class MapView : Android.Widget.FrameLayout
    {
        private readonly GoogleMap _map = new GoogleMap();

        public void GetMapAsync(IOnMapReadyCallback callback)
        {
            callback.OnMapReady(_map);
        }

        public void OnCreate(Bundle savedInstanceState)
        {
        }

        public void OnStart()
        {
        }

        public void OnResume()
        {
        }

        public void OnPause()
        {
        }

        public void OnStop()
        {
        }

        public void OnLowMemory()
        {
        }

        public void OnDestroy()
        {
        }

        public void OnSaveInstanceState(Bundle outState)
        {
        }
    }
}
