/*
 * Adds marker clustering on top of the marker set: each map item the base set builds is also
 * handed to a ClusterManager from the Google Maps utility library, and the manager re-clusters
 * after every add, remove or clear. The constructor routes the map's camera-idle and marker-click
 * callbacks into the manager, which passes clicks on to OnClusterClick or OnClusterItemClick, and
 * Dispose unhooks them again. A cluster click announces itself to accessibility services and zooms
 * the camera to fit the cluster's items. An item click forwards the item's context object to
 * SelectionChangedCommand unless the item is disabled.
 */
using System;
using Android.Content;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Com.Google.Maps.Android.Clustering;
using Com.Google.Maps.Android.Clustering.View;
using Java.Lang;
using DranoRio.Droid.Components.UI.Map.Renderer;
using DranoRio.Utils.Extensions;
using DranoRio.Droid.Components.UI.Map.SetItems;
using Android.Views.Accessibility;
using Android.OS;

namespace DranoRio.Droid.Components.UI.Map.ItemSources.Cluster
{
    public abstract class BaseClusterSet<K> : MvxMarkerSet<K>, ClusterManager.IOnClusterClickListener, ClusterManager.IOnClusterItemClickListener
    {
        #region Properties
        protected ClusterManager ClusterManager { get; }
        /// <summary>
        /// Null when the current renderer does not implement IDefaultClusterItemRenderer, for
        /// example after a subclass installs its own renderer type.
        /// </summary>
        protected IDefaultClusterItemRenderer ClusterRenderer {
            get {
                return ClusterManager.Renderer is IDefaultClusterItemRenderer renderer ? renderer : null;
                }
            }
        #endregion

        #region Events
        /// <summary>
        /// Handlers are attached to whichever renderer is current when they subscribe, so a handler
        /// added before the renderer is replaced stays on the old renderer.
        /// </summary>
        public event System.EventHandler ClustersChanged {
            add {
                ClusterRenderer.ClustersChanged += value;
            }
            remove {
                ClusterRenderer.ClustersChanged -= value;
            }
        }
        #endregion

        #region Constructors
        public BaseClusterSet(Context ctx, GoogleMap map, float density) : base(map, density)
        {
            // The manager is built on the _map field that the base constructor has already stored,
            // so the base constructor has to run first.
            ClusterManager = new ClusterManager(ctx, _map);
            #region Renderer
            ClusterManager.Renderer = new DefaultMapClusterRenderer(ctx, map, ClusterManager);
            #endregion
            ClusterManager.SetOnClusterClickListener(this);
            ClusterManager.SetOnClusterItemClickListener(this);
            // Camera idle lets the manager recompute clusters as the zoom changes, and marker
            // clicks go to the manager, which dispatches them to the cluster or item listener
            // registered above.
            _map.SetOnCameraIdleListener(ClusterManager);
            _map.SetOnMarkerClickListener(ClusterManager);
        }
        #endregion

        #region ItemSource Handling
        protected override BaseSetItem AddItem(K item)
        {
            // Only items the base set actually built go to the manager, and a null result is
            // passed straight back without clustering.
            BaseSetItem mapItem = base.AddItem(item);
            if (mapItem != null)
            {
                ClusterManager.AddItem(mapItem);
                ClusterManager.Cluster();
                return mapItem;
            }
            return null;
        }

        protected override void RemoveItem(BaseSetItem item)
        {
            if (item != null)
            {
                // The item leaves the manager before base.RemoveItem disposes it and removes its
                // marker.
                ClusterManager.RemoveItem(item);
                ClusterManager.Cluster();
            }
            base.RemoveItem(item);
        }

        protected override void RemoveAll()
        {
            base.RemoveAll();
            // Items are disposed first, then the manager forgets them and draws the clusters
            // again without them.
            ClusterManager.ClearItems();
            ClusterManager.Cluster();
        }
        #endregion

        #region Clustering
        public virtual bool OnClusterClick(ICluster cluster)
        {
            using (AccessibilityManager accessibilityManager = (AccessibilityManager)Android.App.Application.Context.GetSystemService(Context.AccessibilityService))
            using (var text = new Java.Lang.String("ClusterOpened".Localize("", "Map")))
            {
                // The announcement is sent only when accessibility is enabled, and both the
                // manager wrapper and the Java string are disposed afterwards.
                if (accessibilityManager.IsEnabled)
                {
                    var accessibilityEvent = AccessibilityEvent.Obtain(EventTypes.Announcement);
                    accessibilityEvent.Text.Add(text);
                    accessibilityEvent.Enabled = true;
                    accessibilityManager.SendAccessibilityEvent(accessibilityEvent);
                }
            }

            // The bounds cover every item in the cluster, so the camera zooms until the cluster
            // splits on screen.
            var builder = new LatLngBounds.Builder();
            foreach (IClusterItem item in cluster.Items)
            {
                builder.Include(item.Position);
            }
            LatLngBounds bounds = builder.Build();
            // The padding turns 80 dp into pixels with rounding: at density 2.0 it is 80 * 2.0 +
            // 0.5 = 160.5, truncated to 160 px. Returning true consumes the click.
            _map.AnimateCamera(CameraUpdateFactory.NewLatLngBounds(bounds, (int)(80 * _density + 0.5f)));
            return true;
        }
        #endregion

        #region SelectionChanged
        public virtual bool OnClusterItemClick(Java.Lang.Object item)
        {
            // Returning false for foreign objects and for disabled items lets the map's default
            // marker handling run instead of a selection.
            if (!(item is BaseSetItem selectedItem))
                return false;

            if (selectedItem.IsDisabled)
                return false;

            SelectionChangedCommand?.Execute(selectedItem.ContextObject);
            return true;
        }
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Listeners are cleared before the manager is disposed, so the map no longer calls
                // into a disposed manager.
                ClusterManager.SetOnClusterClickListener(null);
                ClusterManager.SetOnClusterItemClickListener(null);

                _map.SetOnCameraIdleListener(null);
                _map.SetOnMarkerClickListener(null);
                ClusterManager?.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
