using Android.Gms.Maps.Model;
using DranoRio.Models.Interfaces;

namespace DranoRio.Droid.Components.UI.Map.SetItems.NavigableItems
{
    public class StationSetItem : BaseNavigableSetItem
    {
        public StationSetItem(IMapLocation item, Marker marker = null) : base(item, marker)
        {
        }

        /// <summary>
        /// The type is part of the key, as a walk and a station may share a Uid.
        /// </summary>
        public override string CacheKey => "station_" + Item.Uid;
    }
}
