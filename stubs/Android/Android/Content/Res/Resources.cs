// Stands in for Mono.Android's Android.Content.Res.Resources. Compiled resources are not
// loaded here, so a drawable is a plain Drawable.
using Android.Graphics.Drawables;

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        public Drawable GetDrawable(int id, Theme theme)
        {
            return new Drawable();
        }

        public class Theme : Java.Lang.Object
        {
        }
    }
}
