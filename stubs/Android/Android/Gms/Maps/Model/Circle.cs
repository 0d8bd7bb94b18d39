// Stands in for Google Play services Maps' Circle: a circle on a map, until it is removed.

namespace Android.Gms.Maps.Model
{
    public class Circle : Java.Lang.Object
    {
        internal Circle(CircleOptions options)
        {
            Center = options.Center;
            Radius = options.Radius;
            StrokeColor = options.StrokeColor;
            FillColor = options.FillColor;
        }

        public LatLng Center { get; set; }

        /// <summary>
        /// In metres.
        /// </summary>
        public double Radius { get; set; }

        public int StrokeColor { get; }

        public int FillColor { get; }

        public void Remove()
        {
        }
    }
}
