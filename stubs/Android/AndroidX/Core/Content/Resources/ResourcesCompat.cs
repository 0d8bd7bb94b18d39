// Stands in for AndroidX.Core's ResourcesCompat. Fonts are not loaded here; a font resource
// gives a plain Typeface.
using Android.Content;
using Android.Graphics;

namespace AndroidX.Core.Content.Resources
{
    public static class ResourcesCompat
    {
        public static Typeface GetFont(Context context, int id)
        {
            return new Typeface();
        }
    }
}
