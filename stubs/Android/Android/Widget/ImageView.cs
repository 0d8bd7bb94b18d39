// Stands in for Mono.Android's Android.Widget.ImageView. Nothing is drawn here.
using Android.Graphics;

namespace Android.Widget
{
    public class ImageView : Android.Views.View
    {
        public Android.Graphics.Drawables.Drawable Drawable { get; private set; }

        public Android.Content.Res.ColorStateList ImageTintList { get; set; }

        /// <summary>
        /// Unlike Android, setting an image here leaves Drawable unchanged, so it stays null.
        /// </summary>
        public void SetImageResource(int resId)
        {
        }

        public void SetImageBitmap(Bitmap bitmap)
        {
        }

        public void SetScaleType(ScaleType scaleType)
        {
        }

        public sealed class ScaleType : Java.Lang.Object
        {
            private ScaleType()
            {
            }

            public static ScaleType FitCenter { get; } = new ScaleType();
        }
    }
}
