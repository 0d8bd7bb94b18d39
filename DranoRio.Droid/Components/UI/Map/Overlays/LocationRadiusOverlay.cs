using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Graphics;
using DranoRio.Models.Entities.Locations;

namespace DranoRio.Droid.Components.UI.Map.Overlays
{
    /// <summary>
    /// Draws the search radius (in km) around the user's location as a circle in the given colour,
    /// once a location is known; it follows later changes of either.
    /// </summary>
    public class LocationRadiusOverlay : Java.Lang.Object
    {
        private readonly GoogleMap _map;
        private readonly Color _color;
        private Circle _circle;
        private Coordinate _location;
        private int _radius;

        public LocationRadiusOverlay(GoogleMap map, Color color)
        {
            _map = map;
            _color = color;
        }

        public Coordinate Location
        {
            get => _location;
            set
            {
                _location = value;
                Draw();
            }
        }

        public int Radius
        {
            get => _radius;
            set
            {
                _radius = value;
                Draw();
            }
        }

        private void Draw()
        {
            if (_location == null)
                return;

            var center = new LatLng(_location.Latitude, _location.Longitude);
            if (_circle == null)
            {
                // The fill is the stroke colour at a quarter of its opacity, so the map stays readable.
                int fill = (_color & 0x00FFFFFF) | (((_color >> 24) & 0xFF) / 4 << 24);
                _circle = _map.AddCircle(new CircleOptions().InvokeCenter(center).InvokeRadius(_radius * 1000).InvokeStrokeColor(_color).InvokeFillColor(fill));
            }
            else
            {
                _circle.Center = center;
                _circle.Radius = _radius * 1000;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _circle?.Remove();
                _circle = null;
            }
            base.Dispose(disposing);
        }
    }
}
