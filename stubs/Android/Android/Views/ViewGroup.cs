// Stands in for Mono.Android's Android.Views.ViewGroup: a view that holds child views.
using System.Collections.Generic;

namespace Android.Views
{
    public class ViewGroup : View
    {
        private readonly List<View> _children = new List<View>();

        public ViewGroup()
        {
        }

        public ViewGroup(Android.Content.Context context)
        {
        }

        public ViewGroup(Android.Content.Context context, Android.Util.IAttributeSet attrs)
        {
        }

        public ViewGroup(Android.Content.Context context, Android.Util.IAttributeSet attrs, int defStyleAttr)
        {
        }

        public ViewGroup(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public int ChildCount => _children.Count;

        public event System.EventHandler<ChildViewRemovedEventArgs> ChildViewRemoved;

        public void AddView(View child)
        {
            // There is no parent check here, while Android throws when the child already has a
            // parent.
            _children.Add(child);
        }

        public View GetChildAt(int index)
        {
            // An index out of range throws here, while Android returns null.
            return _children[index];
        }

        public void RemoveView(View child)
        {
            if (_children.Remove(child))
            {
                ChildViewRemoved?.Invoke(this, new ChildViewRemovedEventArgs { Child = child });
            }
        }

        protected virtual void OnLayout(bool changed, int l, int t, int r, int b)
        {
        }

        public virtual bool ShouldDelayChildPressedState()
        {
            return true;
        }

        public override View FindViewById(int id)
        {
            View found = base.FindViewById(id);
            for (int i = 0; found == null && i < _children.Count; i++)
            {
                found = _children[i].FindViewById(id);
            }
            return found;
        }

        public class ChildViewRemovedEventArgs : System.EventArgs
        {
            public View Child { get; set; }
        }

        public class LayoutParams : Java.Lang.Object
        {
        }

        public class MarginLayoutParams : LayoutParams
        {
        }
    }
}
