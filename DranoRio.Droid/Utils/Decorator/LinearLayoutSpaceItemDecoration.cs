using Android.Graphics;
using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace DranoRio.Droid.Utils.Decorator
{
    /// <summary>
    /// Vertical space of the given pixels between the items of a linear list; the two flags add
    /// it also above the first item and below the last.
    /// </summary>
    public class LinearLayoutSpaceItemDecoration : RecyclerView.ItemDecoration
    {
        private readonly int _spacing;
        private readonly bool _includeFirst;
        private readonly bool _includeLast;

        public LinearLayoutSpaceItemDecoration(int spacing, bool includeFirst, bool includeLast)
        {
            _spacing = spacing;
            _includeFirst = includeFirst;
            _includeLast = includeLast;
        }

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            var position = parent.GetChildAdapterPosition(view);
            if (position > 0 || _includeFirst)
            {
                outRect.Top = _spacing;
            }
            if (_includeLast && position == state.ItemCount - 1)
            {
                outRect.Bottom = _spacing;
            }
        }
    }
}
