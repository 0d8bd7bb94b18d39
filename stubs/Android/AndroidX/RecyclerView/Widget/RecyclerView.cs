// Stands in for AndroidX.RecyclerView's RecyclerView: a list of item views made by its adapter,
// spaced by its item decorations. Nothing is laid out or scrolled here.
using System.Collections.Generic;
using Android.Graphics;
using Android.Views;

namespace AndroidX.RecyclerView.Widget
{
    public class RecyclerView : ViewGroup
    {
        private readonly List<ItemDecoration> _itemDecorations = new List<ItemDecoration>();

        public virtual Adapter GetAdapter()
        {
            return null;
        }

        public void AddItemDecoration(ItemDecoration decor)
        {
            _itemDecorations.Add(decor);
        }

        /// <summary>
        /// No item views are laid out here, so no view has an adapter position (-1).
        /// </summary>
        public int GetChildAdapterPosition(View child)
        {
            return -1;
        }

        public abstract class Adapter : Java.Lang.Object
        {
            public abstract int ItemCount { get; }

            public abstract void OnBindViewHolder(ViewHolder holder, int position);
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView)
            {
                ItemView = itemView;
            }

            public View ItemView { get; }
        }

        public abstract class ItemDecoration : Java.Lang.Object
        {
            public virtual void GetItemOffsets(Rect outRect, View view, RecyclerView parent, State state)
            {
            }
        }

        public class State : Java.Lang.Object
        {
            public int ItemCount { get; set; }
        }
    }
}
