// Stands in for the Maps utility library's IClusterRenderer: draws the clusters it is handed and
// tells which cluster or item a marker shows.
using System.Collections.Generic;
using Android.Gms.Maps.Model;

namespace Com.Google.Maps.Android.Clustering.View
{
    public interface IClusterRenderer
    {
        void OnClustersChanged(ICollection<ICluster> clusters);

        ICluster GetCluster(Marker marker);

        IClusterItem GetClusterItem(Marker marker);
    }
}
