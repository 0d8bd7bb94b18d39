// Stands in for Google Play services Maps' PolylineOptions: the points of a line, in order, and
// its width and colour.
using System.Collections.Generic;

namespace Android.Gms.Maps.Model
{
    public class PolylineOptions : Java.Lang.Object
    {
        private readonly List<LatLng> _points = new List<LatLng>();

        public IList<LatLng> Points => _points;

        public float Width { get; private set; } = 10;

        public int Color { get; private set; } = unchecked((int)0xFF000000);

        public PolylineOptions InvokeWidth(float width)
        {
            Width = width;
            return this;
        }

        public PolylineOptions InvokeColor(int color)
        {
            Color = color;
            return this;
        }

        public PolylineOptions Add(LatLng point)
        {
            _points.Add(point);
            return this;
        }
    }
}
