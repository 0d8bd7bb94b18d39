using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using AndroidX.ViewPager.Widget;

namespace DranoRio.Droid.Components.Controls
{
    /// <summary>
    /// A ViewPager that survives pages which handle their own gestures, such as a map or a
    /// zoomable image: the pointer-index error the pager can throw while intercepting such a
    /// touch is swallowed, and the touch stays with the page.
    /// </summary>
    [Register("DranoRio.Droid.Components.Controls.HackyViewPager")]
    public class HackyViewPager : ViewPager
    {
        public HackyViewPager(Context context) : base(context) { }

        public HackyViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            try
            {
                return base.OnInterceptTouchEvent(ev);
            }
            catch (Java.Lang.IllegalArgumentException)
            {
                return false;
            }
        }
    }
}
