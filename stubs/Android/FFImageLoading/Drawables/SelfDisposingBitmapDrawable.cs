// Stands in for FFImageLoading's bitmap drawable, the result of a load.
using Android.Graphics;

namespace FFImageLoading.Drawables
{
    public class SelfDisposingBitmapDrawable : global::Android.Graphics.Drawables.Drawable
    {
        public SelfDisposingBitmapDrawable(Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        public Bitmap Bitmap { get; }
    }
}
