// Stands in for the Maps utility library's DefaultClusterRenderer. Each time it is handed clusters,
// it removes its markers and adds new ones: one per item for a cluster smaller than MinClusterSize,
// else one for the cluster. OnBeforeClusterItemRendered may change an item's marker before it is
// added.
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;

namespace Com.Google.Maps.Android.Clustering.View
{
    public class DefaultClusterRenderer : Java.Lang.Object, IClusterRenderer
    {
        private readonly GoogleMap _map;
        private readonly Dictionary<Marker, IClusterItem> _itemMarkers = new Dictionary<Marker, IClusterItem>();
        private readonly Dictionary<Marker, ICluster> _clusterMarkers = new Dictionary<Marker, ICluster>();

        public DefaultClusterRenderer(Context context, GoogleMap map, ClusterManager clusterManager)
        {
            _map = map;
        }

        public int MinClusterSize { get; set; } = 4;

        public virtual void OnClustersChanged(ICollection<ICluster> clusters)
        {
            foreach (var marker in _itemMarkers.Keys.Concat(_clusterMarkers.Keys))
            {
                marker.Remove();
            }
            _itemMarkers.Clear();
            _clusterMarkers.Clear();
            foreach (var cluster in clusters)
            {
                if (cluster.Size < MinClusterSize)
                {
                    foreach (var item in cluster.Items)
                    {
                        var options = new MarkerOptions().SetPosition(item.Position).SetTitle(item.Title).SetSnippet(item.Snippet);
                        OnBeforeClusterItemRendered(item, options);
                        _itemMarkers[_map.AddMarker(options)] = item;
                    }
                }
                else
                {
                    _clusterMarkers[_map.AddMarker(new MarkerOptions().SetPosition(cluster.Position).SetTitle(cluster.Size.ToString()))] = cluster;
                }
            }
        }

        public ICluster GetCluster(Marker marker)
        {
            return _clusterMarkers.TryGetValue(marker, out var cluster) ? cluster : null;
        }

        public IClusterItem GetClusterItem(Marker marker)
        {
            return _itemMarkers.TryGetValue(marker, out var item) ? item : null;
        }

        /// <summary>
        /// Null when the item is drawn within a cluster marker, or not at all.
        /// </summary>
        public Marker GetMarker(IClusterItem item)
        {
            return _itemMarkers.FirstOrDefault(m => m.Value == item).Key;
        }

        protected virtual void OnBeforeClusterItemRendered(IClusterItem item, MarkerOptions markerOptions)
        {
        }
    }
}
