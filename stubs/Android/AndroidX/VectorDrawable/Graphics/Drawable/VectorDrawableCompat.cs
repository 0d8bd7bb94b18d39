// Stands in for AndroidX.VectorDrawable's VectorDrawableCompat. Vector resources are not
// loaded here.
using Android.Content.Res;

namespace AndroidX.VectorDrawable.Graphics.Drawable
{
    public class VectorDrawableCompat : Android.Graphics.Drawables.Drawable
    {
        public static VectorDrawableCompat Create(Resources res, int resId, Resources.Theme theme)
        {
            return new VectorDrawableCompat();
        }
    }
}
