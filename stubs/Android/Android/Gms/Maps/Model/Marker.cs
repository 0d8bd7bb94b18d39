// Stands in for Google Play services Maps' Marker: a marker on a map, until it is removed.

namespace Android.Gms.Maps.Model
{
    public class Marker : Java.Lang.Object
    {
        internal Marker(MarkerOptions options)
        {
            Position = options.Position;
            Title = options.Title;
            Snippet = options.Snippet;
            Icon = options.Icon;
            Alpha = options.Alpha;
        }

        public LatLng Position { get; set; }

        public string Title { get; set; }

        public string Snippet { get; set; }

        public BitmapDescriptor Icon { get; private set; }

        public float Alpha { get; set; }

        public void SetIcon(BitmapDescriptor icon)
        {
            Icon = icon;
        }

        public void Remove()
        {
        }
    }
}
