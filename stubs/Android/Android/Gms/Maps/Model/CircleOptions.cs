// Stands in for Google Play services Maps' CircleOptions: what a new circle looks like.
namespace Android.Gms.Maps.Model
{
    public class CircleOptions : Java.Lang.Object
    {
        public LatLng Center { get; private set; }

        public double Radius { get; private set; }

        public int StrokeColor { get; private set; }

        public int FillColor { get; private set; }

        public CircleOptions InvokeCenter(LatLng center)
        {
            Center = center;
            return this;
        }

        /// <summary>
        /// In metres.
        /// </summary>
        public CircleOptions InvokeRadius(double radius)
        {
            Radius = radius;
            return this;
        }

        public CircleOptions InvokeStrokeColor(int color)
        {
            StrokeColor = color;
            return this;
        }

        public CircleOptions InvokeFillColor(int color)
        {
            FillColor = color;
            return this;
        }
    }
}
