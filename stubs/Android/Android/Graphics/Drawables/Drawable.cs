// Stands in for Mono.Android's Android.Graphics.Drawables.Drawable. Nothing is drawn here.
namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        public void SetColorFilter(ColorFilter colorFilter)
        {
        }

        public void SetColorFilter(Color color, PorterDuff.Mode mode)
        {
        }
    }
}
