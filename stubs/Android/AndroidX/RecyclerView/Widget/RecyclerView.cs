// Stands in for AndroidX.RecyclerView's RecyclerView: a list whose layout manager, item decorations
// and scroll listeners are taken and not kept, as nothing is laid out or scrolled here.
using Android.Graphics;
using Android.Views;

namespace AndroidX.RecyclerView.Widget
{
    public class RecyclerView : ViewGroup
    {
        public const int ScrollStateIdle = 0;
        public const int ScrollStateDragging = 1;
        public const int ScrollStateSettling = 2;

        public bool HasFixedSize { get; set; }

        /// <summary>
        /// Nothing is laid out here, so the layout manager is not kept.
        /// </summary>
        public void SetLayoutManager(LayoutManager layout)
        {
        }

        public void ScrollToPosition(int position)
        {
        }

        public void AddOnScrollListener(OnScrollListener listener)
        {
        }

        public virtual Adapter GetAdapter()
        {
            return null;
        }

        public void AddItemDecoration(ItemDecoration decor)
        {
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

        public abstract class LayoutManager : Java.Lang.Object
        {
            public virtual void OnInitializeAccessibilityNodeInfoForItem(Recycler recycler, State state, View host, AndroidX.Core.View.Accessibility.AccessibilityNodeInfoCompat info)
            {
            }
        }

        public abstract class OnScrollListener : Java.Lang.Object
        {
            protected OnScrollListener()
            {
            }

            protected OnScrollListener(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            public virtual void OnScrolled(RecyclerView recyclerView, int dx, int dy)
            {
            }

            public virtual void OnScrollStateChanged(RecyclerView recyclerView, int newState)
            {
            }
        }

        public sealed class Recycler : Java.Lang.Object
        {
        }

        public class State : Java.Lang.Object
        {
            public int ItemCount { get; set; }
        }
    }
}
