// Stands in for the Maps utility library's IClusterItem: a point that can be clustered.
using Android.Gms.Maps.Model;

namespace Com.Google.Maps.Android.Clustering
{
    public interface IClusterItem
    {
        LatLng Position { get; }

        string Title { get; }

        string Snippet { get; }
    }
}
