// Stands in for AndroidX.AppCompat's AppCompatResources.
using Android.Content;
using Android.Graphics.Drawables;

namespace AndroidX.AppCompat.Content.Res
{
    public static class AppCompatResources
    {
        public static Drawable GetDrawable(Context context, int resId)
        {
            // Unlike AndroidX, the context's theme is not applied here.
            return context.Resources.GetDrawable(resId, null);
        }
    }
}
