// Stands in for AndroidX.ViewPager's ViewPager: the page shown. Nothing is drawn or swiped here.
using Android.Content;
using Android.Util;
using Android.Views;

namespace AndroidX.ViewPager.Widget
{
    public class ViewPager : ViewGroup
    {
        public ViewPager(Context context)
        {
        }

        public ViewPager(Context context, IAttributeSet attrs)
        {
        }

        public int CurrentItem { get; set; }

        public virtual bool OnInterceptTouchEvent(MotionEvent ev)
        {
            return false;
        }
    }
}
