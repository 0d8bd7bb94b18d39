// Stands in for Mono.Android's Android.Widget.ProgressBar.
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Views;

namespace Android.Widget
{
    public class ProgressBar : View
    {
        public Drawable IndeterminateDrawable { get; set; } = new Drawable();

        /// <summary>
        /// Unlike Android, values are not clamped to the bar's range here.
        /// </summary>
        public virtual int Progress { get; set; }

        public ColorStateList ProgressTintList { get; set; }
    }
}
