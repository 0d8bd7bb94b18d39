/*
 * Picks the set item class for a location by its runtime type: a Walk or a Station gets its own
 * item wrapping the given marker or none, and any other type throws ArgumentOutOfRangeException.
 */
using Android.Gms.Maps.Model;
using DranoRio.Droid.Components.UI.Map.SetItems.NavigableItems;
using DranoRio.Models.Entities.Stations;
using DranoRio.Models.Entities.Walks;
using DranoRio.Models.Interfaces;
using System;
using System.Globalization;

namespace DranoRio.Droid.Components.UI.Map.SetItems.Factories
{
    public static class NavigableSetItemFactory
    {
        public static BaseNavigableSetItem Create(IMapLocation item, Marker marker = null)
        {
            if (item is Walk)
                return new WalkSetItem(item, marker);
            if (item is Station)
                return new StationSetItem(item, marker);
            
            throw new ArgumentOutOfRangeException(String.Format(CultureInfo.InvariantCulture, "Unrecognized type [{0}]", item.GetType().FullName), "type");
        }
    }
}
