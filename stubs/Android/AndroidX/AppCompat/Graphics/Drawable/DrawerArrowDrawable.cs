// Stands in for AndroidX.AppCompat's DrawerArrowDrawable: the menu icon that turns into an arrow
// as Progress goes from 0 to 1.
using Android.Content;

namespace AndroidX.AppCompat.Graphics.Drawable
{
    public class DrawerArrowDrawable : Android.Graphics.Drawables.Drawable
    {
        public DrawerArrowDrawable(Context context)
        {
        }

        public int Color { get; set; }

        public float Progress { get; set; }
    }
}
