// Stands in for Google Play services Maps' PolylineOptions: the points of a line, in order.
using System.Collections.Generic;

namespace Android.Gms.Maps.Model
{
    public class PolylineOptions : Java.Lang.Object
    {
        private readonly List<LatLng> _points = new List<LatLng>();

        public IList<LatLng> Points => _points;

        public PolylineOptions Add(LatLng point)
        {
            _points.Add(point);
            return this;
        }
    }
}
