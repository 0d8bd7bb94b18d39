using Android.Graphics;
using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace DranoRio.Droid.Utils.Decorator
{
    /// <summary>
    /// Equal space of the given pixels between the columns and rows of a grid of spanCount
    /// columns; with includeEdge the outer edges get the same space.
    /// </summary>
    public class GridSpaceItemDecoration : RecyclerView.ItemDecoration
    {
        private readonly int _spanCount;
        private readonly int _spacing;
        private readonly bool _includeEdge;

        public GridSpaceItemDecoration(int spanCount, int spacing, bool includeEdge)
        {
            _spanCount = spanCount;
            _spacing = spacing;
            _includeEdge = includeEdge;
        }

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            var position = parent.GetChildAdapterPosition(view);
            var column = position % _spanCount;

            // Each column gives up part of its space, so every column keeps the same item width.
            if (_includeEdge)
            {
                outRect.Left = _spacing - column * _spacing / _spanCount;
                outRect.Right = (column + 1) * _spacing / _spanCount;
                if (position < _spanCount)
                {
                    outRect.Top = _spacing;
                }
                outRect.Bottom = _spacing;
            }
            else
            {
                outRect.Left = column * _spacing / _spanCount;
                outRect.Right = _spacing - (column + 1) * _spacing / _spanCount;
                if (position >= _spanCount)
                {
                    outRect.Top = _spacing;
                }
            }
        }
    }
}
