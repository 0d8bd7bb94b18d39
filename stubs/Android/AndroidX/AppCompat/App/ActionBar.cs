// Stands in for AndroidX.AppCompat's ActionBar. Nothing is drawn here.
using Android.Graphics.Drawables;

namespace AndroidX.AppCompat.App
{
    public class ActionBar : Java.Lang.Object
    {
        /// <summary>
        /// These setters change nothing here; AndroidX's ActionBar updates the bar's title and up
        /// button.
        /// </summary>
        public void SetDisplayShowTitleEnabled(bool showTitle)
        {
        }

        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp)
        {
        }

        public void SetHomeAsUpIndicator(Drawable indicator)
        {
        }

        public void SetHomeAsUpIndicator(int resId)
        {
        }
    }
}
