// Stands in for Mono.Android's Android.Graphics.Drawables.Drawable. Nothing is drawn here.
namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        /// <summary>
        /// 0 (transparent) to 255 (opaque).
        /// </summary>
        public int Alpha { get; set; } = 255;

        public void SetColorFilter(ColorFilter colorFilter)
        {
        }

        public void SetColorFilter(Color color, PorterDuff.Mode mode)
        {
        }
    }
}
