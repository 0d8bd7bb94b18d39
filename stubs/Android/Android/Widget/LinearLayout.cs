// Stands in for Mono.Android's Android.Widget.LinearLayout, named in layouts.
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class LinearLayout : ViewGroup
    {
        public LinearLayout()
        {
        }

        /// <summary>
        /// Unlike Android, this stub reads no layout attributes.
        /// </summary>
        public LinearLayout(Context context, IAttributeSet attrs)
        {
        }

        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr)
        {
        }
    }
}
