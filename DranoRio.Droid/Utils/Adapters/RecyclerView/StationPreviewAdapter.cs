using Android.Graphics;
using AndroidX.RecyclerView.Widget;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace DranoRio.Droid.Utils.Adapters.RecyclerView
{
    /// <summary>
    /// The station list of a walk, styled by the walk's navigation rules as they were when the
    /// adapter was built: stations not yet open are greyed out and cannot be tapped, and with a
    /// fixed order and navigation the next station is marked in the branding colour.
    /// </summary>
    public class StationPreviewAdapter : MvxRecyclerAdapter
    {
        private readonly bool _isNavigationEnabled;
        private readonly bool _isFixedEntryEnabled;
        private readonly bool _isFixedOrderEnabled;
        private readonly int _lastViewed;
        private readonly Color _disabled;
        private readonly Color _fixedCustomOrder;

        public StationPreviewAdapter(IMvxAndroidBindingContext bindingContext, bool isNavigationEnabled, bool isFixedEntryEnabled,
            bool isFixedOrderEnabled, int lastViewed, Color disabled, Color fixedCustomOrder) : base(bindingContext)
        {
            _isNavigationEnabled = isNavigationEnabled;
            _isFixedEntryEnabled = isFixedEntryEnabled;
            _isFixedOrderEnabled = isFixedOrderEnabled;
            _lastViewed = lastViewed;
            _disabled = disabled;
            _fixedCustomOrder = fixedCustomOrder;
        }

        public override void OnBindViewHolder(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);

            var isDisabled = IsDisabled(position);
            holder.ItemView.Enabled = !isDisabled;
            holder.ItemView.SetBackgroundColor(isDisabled ? _disabled
                : _isNavigationEnabled && _isFixedOrderEnabled && position == _lastViewed + 1 ? _fixedCustomOrder
                : Color.Transparent);
        }

        /// <summary>
        /// The same rule as the walk's DisabledStations: a fixed order opens only the station after
        /// the last viewed one (lastViewed is -1 when none is viewed); a fixed entry opens only the
        /// first station until one is viewed.
        /// </summary>
        private bool IsDisabled(int position)
        {
            return (_isFixedOrderEnabled && position > _lastViewed + 1)
                || (_isFixedEntryEnabled && _lastViewed < 0 && position > 0);
        }
    }
}
