// Stands in for Mono.Android's Android.Widget.FrameLayout.
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class FrameLayout : ViewGroup
    {
        public FrameLayout()
        {
        }

        /// <summary>
        /// Unlike Android, this stub reads no layout attributes.
        /// </summary>
        public FrameLayout(Context context, IAttributeSet attrs)
        {
        }

        public new class LayoutParams : MarginLayoutParams
        {
            public GravityFlags Gravity { get; set; }
        }
    }
}
