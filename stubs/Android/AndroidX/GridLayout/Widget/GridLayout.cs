// Stands in for AndroidX.GridLayout's GridLayout, a layout that places its children in a grid.
// Nothing is laid out here.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace AndroidX.GridLayout.Widget
{
    public class GridLayout : Android.Views.ViewGroup
    {
        public GridLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected GridLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
