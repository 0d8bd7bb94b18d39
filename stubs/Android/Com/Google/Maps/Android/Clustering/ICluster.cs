// Stands in for the Maps utility library's ICluster: items drawn as one marker.
using System.Collections.Generic;
using Android.Gms.Maps.Model;

namespace Com.Google.Maps.Android.Clustering
{
    public interface ICluster
    {
        LatLng Position { get; }

        ICollection<IClusterItem> Items { get; }

        int Size { get; }
    }
}
