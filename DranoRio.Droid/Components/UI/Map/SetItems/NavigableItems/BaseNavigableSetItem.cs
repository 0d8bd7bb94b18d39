using Android.Gms.Maps.Model;
using DranoRio.Models.Interfaces;

namespace DranoRio.Droid.Components.UI.Map.SetItems.NavigableItems
{
    /// <summary>
    /// Set item for a walk or station, which can be selected. Without a marker (clustered sets
    /// pass none) its position is the navigation coordinate of the item.
    /// </summary>
    public abstract class BaseNavigableSetItem : BaseSetItem
    {
        protected BaseNavigableSetItem(IMapLocation item, Marker marker) : base(marker)
        {
            Item = item;
        }

        protected IMapLocation Item { get; }

        public bool IsSelected { get; set; }

        public override LatLng Position
        {
            get
            {
                var coordinate = Item.Navigation.Location.Coordinate;
                return base.Position ?? new LatLng(coordinate.Latitude, coordinate.Longitude);
            }
        }

        public override object ContextObject => Item;

        public override int HashCode => Item.GetHashCode();

        public override string Title => Item.Translation?.Title;

        public override string Snippet => Item.Navigation.Location.City;
    }
}
