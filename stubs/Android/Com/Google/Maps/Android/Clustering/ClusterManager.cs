// Stands in for the Maps utility library's ClusterManager. Cluster() groups the items that fall in
// one cell of a grid of about 100 pixels at the map's zoom (a world is 256 * 2^zoom pixels wide) and
// hands the clusters to the renderer. A marker tap goes to the cluster listener, or to the item
// listener when the marker shows one item.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Com.Google.Maps.Android.Clustering.View;

namespace Com.Google.Maps.Android.Clustering
{
    public class ClusterManager : Java.Lang.Object, GoogleMap.IOnCameraIdleListener, GoogleMap.IOnMarkerClickListener
    {
        private const double GridPixels = 100;
        private readonly GoogleMap _map;
        private readonly List<IClusterItem> _items = new List<IClusterItem>();
        private IOnClusterClickListener _clusterClickListener;
        private IOnClusterItemClickListener _clusterItemClickListener;

        public ClusterManager(Context context, GoogleMap map)
        {
            _map = map;
        }

        public IClusterRenderer Renderer { get; set; }

        public void AddItem(IClusterItem item)
        {
            _items.Add(item);
        }

        public void RemoveItem(IClusterItem item)
        {
            _items.Remove(item);
        }

        public void ClearItems()
        {
            _items.Clear();
        }

        public void Cluster()
        {
            var cell = 360 / (256 * Math.Pow(2, _map.CameraPosition.Zoom)) * GridPixels;
            var clusters = _items.GroupBy(i => (Math.Floor(i.Position.Latitude / cell), Math.Floor(i.Position.Longitude / cell)))
                .Select(cellItems =>
                {
                    var cluster = new StaticCluster();
                    foreach (var item in cellItems)
                    {
                        cluster.Items.Add(item);
                    }
                    return (ICluster)cluster;
                })
                .ToList();
            Renderer?.OnClustersChanged(clusters);
        }

        public void SetOnClusterClickListener(IOnClusterClickListener listener)
        {
            _clusterClickListener = listener;
        }

        public void SetOnClusterItemClickListener(IOnClusterItemClickListener listener)
        {
            _clusterItemClickListener = listener;
        }

        public void OnCameraIdle()
        {
            Cluster();
        }

        public bool OnMarkerClick(Marker marker)
        {
            if (Renderer?.GetClusterItem(marker) is Java.Lang.Object item)
            {
                return _clusterItemClickListener?.OnClusterItemClick(item) ?? false;
            }
            var cluster = Renderer?.GetCluster(marker);
            return cluster != null && (_clusterClickListener?.OnClusterClick(cluster) ?? false);
        }

        public interface IOnClusterClickListener
        {
            bool OnClusterClick(ICluster cluster);
        }

        public interface IOnClusterItemClickListener
        {
            bool OnClusterItemClick(Java.Lang.Object item);
        }
    }
}
