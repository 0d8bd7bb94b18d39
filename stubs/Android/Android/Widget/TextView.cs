// Stands in for Mono.Android's Android.Widget.TextView. Nothing is drawn here.
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;

namespace Android.Widget
{
    public class TextView : View
    {
        public Typeface Typeface { get; set; }

        public void SetMaxLines(int maxLines)
        {
        }

        public void SetTextColor(Color color)
        {
        }

        public void SetCompoundDrawablesWithIntrinsicBounds(Drawable left, Drawable top, Drawable right, Drawable bottom)
        {
        }
    }
}
