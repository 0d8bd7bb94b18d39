/*
 * Unclustered set for IMapLocation items: each location gets its own map marker at its navigation
 * coordinate, which NavigableSetItemFactory wraps in a walk or station item.
 */
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using DranoRio.Droid.Components.UI.Map.SetItems.Factories;
using DranoRio.Models.Interfaces;
using DranoRio.Droid.Components.UI.Map.SetItems;

namespace DranoRio.Droid.Components.UI.Map.ItemSources
{
    public class NavigableMarkerSet : MvxMarkerSet<IMapLocation>
    {
        public NavigableMarkerSet(GoogleMap map, float density) : base(map, density)
        {
        }

        protected override BaseSetItem BuildMapItem(IMapLocation item)
        {
            var options = new MarkerOptions();
            // The marker is placed at the location's navigation coordinate.
            options.SetPosition(new LatLng(item.Navigation.Location.Coordinate.Latitude, item.Navigation.Location.Coordinate.Longitude));
            // The set item keeps this marker. Disposing the item removes it from the map.
            var marker = _map.AddMarker(options);

            return NavigableSetItemFactory.Create(item, marker);
        }
    }
}
