// Stands in for Google Play services Maps' Polyline: a line on a map, shown until it is removed.
using System.Collections.Generic;

namespace Android.Gms.Maps.Model
{
    public class Polyline : Java.Lang.Object
    {
        internal Polyline(PolylineOptions options)
        {
            Points = new List<LatLng>(options.Points);
            Width = options.Width;
            Color = options.Color;
        }

        public IList<LatLng> Points { get; }

        public float Width { get; }

        public int Color { get; }

        public bool Visible { get; private set; } = true;

        public void Remove()
        {
            Visible = false;
        }
    }
}
