using System;
using Android.Gms.Maps;
using DranoRio.Droid.Components.UI.Map.SetItems;

namespace DranoRio.Droid.Components.UI.Map.Events
{
    /// <summary>
    /// The set items added by one change of a marker set, and the map they are on.
    /// </summary>
    public class SetItemsEventArgs : EventArgs
    {
        public SetItemsEventArgs(GoogleMap map, BaseSetItem[] items)
        {
            Map = map;
            Items = items;
        }

        public GoogleMap Map { get; }

        public BaseSetItem[] Items { get; }
    }
}
