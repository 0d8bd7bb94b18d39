// Stands in for Mono.Android's Android.Content.Res.ColorStateList, here one colour for all states.
using Android.Graphics;

namespace Android.Content.Res
{
    public class ColorStateList : Java.Lang.Object
    {
        private ColorStateList(Color defaultColor)
        {
            DefaultColor = defaultColor;
        }

        public Color DefaultColor { get; }

        public static ColorStateList ValueOf(Color color)
        {
            return new ColorStateList(color);
        }
    }
}
