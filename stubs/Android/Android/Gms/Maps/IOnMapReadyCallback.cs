// Stands in for Google Play services Maps' IOnMapReadyCallback.
namespace Android.Gms.Maps
{
    public interface IOnMapReadyCallback
    {
        void OnMapReady(GoogleMap googleMap);
    }
}
