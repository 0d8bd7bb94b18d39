using Android.Content;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Com.Google.Maps.Android.Clustering;
using DranoRio.Droid.Components.UI.Map.SetItems.NavigableItems;

namespace DranoRio.Droid.Components.UI.Map.Renderer
{
    /// <summary>
    /// Draws a selected item in another colour and a disabled one half transparent, and redraws one
    /// item when its state changes.
    /// </summary>
    public class NavigableClusterRenderer : DefaultMapClusterRenderer, IDynamicClusterItemRenderer
    {
        public NavigableClusterRenderer(Context context, GoogleMap map, ClusterManager clusterManager) : base(context, map, clusterManager)
        {
        }

        protected override void OnBeforeClusterItemRendered(IClusterItem item, MarkerOptions markerOptions)
        {
            markerOptions.SetIcon(IconOf(item)).SetAlpha(AlphaOf(item));
        }

        /// <summary>
        /// An item drawn inside a cluster marker has no marker of its own; nothing is redrawn then.
        /// </summary>
        public void RefreshClusterItem(Java.Lang.Object item)
        {
            var marker = GetMarker((IClusterItem)item);
            if (marker == null)
                return;

            marker.SetIcon(IconOf((IClusterItem)item));
            marker.Alpha = AlphaOf((IClusterItem)item);
        }

        private static BitmapDescriptor IconOf(IClusterItem item)
        {
            return BitmapDescriptorFactory.DefaultMarker(item is BaseNavigableSetItem { IsSelected: true } ? BitmapDescriptorFactory.HueOrange : BitmapDescriptorFactory.HueAzure);
        }

        private static float AlphaOf(IClusterItem item)
        {
            return item is BaseNavigableSetItem { IsDisabled: true } ? 0.5f : 1f;
        }
    }
}
