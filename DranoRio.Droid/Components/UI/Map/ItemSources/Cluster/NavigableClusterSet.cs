/*
 * Specialises the clustered set for IMapLocation items and tracks a single selected item. Items
 * are built through NavigableSetItemFactory and flagged as disabled when a location with the same
 * runtime type and Uid was passed in at construction. A selection, whether it comes from an item
 * click or from SelectSetItem, clears IsSelected on the previous item, sets it on the new one, and
 * asks the dynamic renderer to redraw both. Removing or clearing items drops the selection first,
 * so it does not point at a disposed item.
 */
using System;
using Android.Content;
using Android.Gms.Maps;
using DranoRio.Droid.Components.UI.Map.Renderer;
using DranoRio.Droid.Components.UI.Map.SetItems.NavigableItems;
using DranoRio.Models.Interfaces;
using DranoRio.Droid.Components.UI.Map.SetItems;
using Java.Lang;
using DranoRio.Droid.Components.UI.Map.SetItems.Factories;

namespace DranoRio.Droid.Components.UI.Map.ItemSources.Cluster
{
    public class NavigableClusterSet : BaseClusterSet<IMapLocation>
    {
        #region Properties
        public BaseNavigableSetItem SelectedItem { get; set; }
        public IMapLocation[] DisabledItems { get; protected set; }
        /// <summary>
        /// Null unless the renderer implements IDynamicClusterItemRenderer. SwapSelectedSetItem
        /// calls it without a check, so selection relies on the renderer installed below
        /// implementing that interface.
        /// </summary>
        protected IDynamicClusterItemRenderer DynamicItemRenderer { get { return ClusterManager.Renderer is IDynamicClusterItemRenderer renderer ? renderer : null; } }
        #endregion Properties

        public event EventHandler SelectedMarkerChanged;

        #region Constructors
        public NavigableClusterSet(Context ctx, GoogleMap map, float density, IMapLocation[] disabledItems = null) : base(ctx, map, density)
        {
            #region Renderer
            // Replaces the default renderer that the base constructor installed.
            ClusterManager.Renderer = new NavigableClusterRenderer(ctx, map, ClusterManager);
            #endregion

            // A null argument becomes an empty array, so BuildMapItem can test Length without a
            // null check.
            DisabledItems = disabledItems ?? new IMapLocation[] { };
        }
        #endregion

        #region Public Methods
        #region Item Creation
        protected override BaseSetItem BuildMapItem(IMapLocation item)
        {
            var mapItem = NavigableSetItemFactory.Create(item);

            if (DisabledItems.Length > 0)
            {
                foreach (var disabledItem in DisabledItems)
                {
                    // Both the runtime type and the Uid must match: a Walk and a Station that
                    // share Uid 7 do not disable each other.
                    if (item.GetType() == disabledItem.GetType() && item.Uid == disabledItem.Uid)
                    {
                        mapItem.IsDisabled = true;
                        break;
                    }
                }
            }
            return mapItem;
        }
        #endregion Item Creation

        #region SelectionChanged
        public override bool OnClusterItemClick(Java.Lang.Object item)
        {
            var result = base.OnClusterItemClick(item);
            if (result)
            {
                // This runs only when the base accepted the click, so a disabled item never
                // becomes selected. SelectedMarkerChanged fires even when the clicked item was
                // already selected.
                SwapSelectedSetItem(item as BaseNavigableSetItem);
                SelectedMarkerChanged?.Invoke(this, EventArgs.Empty);
            }
            return result;
        }

        public virtual bool SelectSetItem(IMapLocation item)
        {
            // FindSetItem matches through BaseSetItem.Equals, which compares context objects, so
            // the raw location is enough. When nothing matches, the method returns false and
            // leaves the selection as it was. Unlike a click, this path raises no
            // SelectedMarkerChanged.
            if (!(FindSetItem(item) is BaseNavigableSetItem foundItem))
                return false;
            SwapSelectedSetItem(foundItem);
            return true;
        }

        private void SwapSelectedSetItem(BaseNavigableSetItem newItem)
        {
            if (SelectedItem != null)
            {
                // Selecting the current item again does nothing and skips the redraw.
                if (SelectedItem.Equals(newItem))
                    return;

                SelectedItem.IsSelected = false;
                DynamicItemRenderer.RefreshClusterItem(SelectedItem);
            }

            newItem.IsSelected = true;
            SelectedItem = newItem;
            DynamicItemRenderer.RefreshClusterItem(newItem);
        }

        public bool IsSelectedSetItemVisible()
        {
            return SelectedItem != null && IsSetItemVisible(SelectedItem);
        }

        public void ZoomToSelectedItem()
        {
            if (SelectedItem != null)
            {
                ZoomToPosition(SelectedItem);
            }
        }
        #endregion SelectionChanged

        #endregion Public Methods

        #region Protected Methods
        #region ItemSource
        protected override void RemoveItem(BaseSetItem item)
        {
            // The selection is dropped before the base disposes the item.
            if (SelectedItem != null && SelectedItem.Equals(item))
                SelectedItem = null;

            base.RemoveItem(item);
        }

        protected override void RemoveAll()
        {
            // The selection is cleared before the items are disposed.
            SelectedItem = null;
            base.RemoveAll();
        }
        #endregion ItemSource
        #endregion Protected Methods
    }
}
