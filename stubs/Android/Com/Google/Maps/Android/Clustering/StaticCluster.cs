// Part of the stand-in for the Maps utility library: a cluster at the centre of its items.
using System.Collections.Generic;
using System.Linq;
using Android.Gms.Maps.Model;

namespace Com.Google.Maps.Android.Clustering
{
    public class StaticCluster : ICluster
    {
        private readonly List<IClusterItem> _items = new List<IClusterItem>();

        public LatLng Position => new LatLng(_items.Average(i => i.Position.Latitude), _items.Average(i => i.Position.Longitude));

        public ICollection<IClusterItem> Items => _items;

        public int Size => _items.Count;
    }
}
