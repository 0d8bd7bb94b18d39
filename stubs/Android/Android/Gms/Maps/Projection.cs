// Stands in for Google Play services Maps' Projection: what the camera shows.
namespace Android.Gms.Maps
{
    public class Projection : Java.Lang.Object
    {
        public Projection(Model.VisibleRegion visibleRegion)
        {
            VisibleRegion = visibleRegion;
        }

        public Model.VisibleRegion VisibleRegion { get; }
    }
}
