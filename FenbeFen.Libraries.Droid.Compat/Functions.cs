/*
 * Extension helpers that pick a current or deprecated Android API based on the running SDK level,
 * covering HTML parsing, tinting a drawable, tinting a progress bar's indeterminate drawable, and
 * placing a drawable on one side of a TextView. Each method checks Build.VERSION.SdkInt and takes
 * exactly one branch. SetProgressBarTint reuses SetColorFilter on Lollipop and later, and nothing
 * is kept between calls.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Text;
using Android.Widget;
using AndroidX.Core.Graphics.Drawable;
using AndroidX.VectorDrawable.Graphics.Drawable;
using Java.Lang;
using View = Android.Views.View;

namespace FenbeFen.Libraries.Droid.Compat
{
    public static class Functions
    {
        public static ISpanned FromHtml(this string source)
        {
            // On API 24 and later the overload with explicit legacy mode is used; older devices
            // fall back to the obsolete one-argument overload.
            if ((int)Build.VERSION.SdkInt >= (int)BuildVersionCodes.N)
            {
                // FutureAPI 24
                return Html.FromHtml(source, FromHtmlOptions.ModeLegacy);
            }
            else
            {
#pragma warning disable CS0618 // Typ oder Element ist veraltet
                return Html.FromHtml(source);
#pragma warning restore CS0618 // Typ oder Element ist veraltet
            }
        }

        public static void SetColorFilter(this Drawable drawable, Color color)
        {
            // Both branches use SrcIn, which keeps the drawable's alpha and replaces its color, so
            // the result looks the same on every level.
            if ((int)Build.VERSION.SdkInt >= (int)BuildVersionCodes.Q)
            {
                // FutureAPI Level 29
#pragma warning disable CA1416 // Dieser Aufruf überprüft die Plattformkompatibilität für "Drawable.SetColorFilter(ColorFilter?)".
                drawable.SetColorFilter(new BlendModeColorFilter(color, BlendMode.SrcIn!));
#pragma warning restore CA1416 // Dieser Aufruf überprüft die Plattformkompatibilität für "Drawable.SetColorFilter(ColorFilter?)".
            }
            else
            {
#pragma warning disable CS0618 // Typ oder Element ist veraltet
                drawable.SetColorFilter(color, PorterDuff.Mode.SrcIn);
#pragma warning restore CS0618 // Typ oder Element ist veraltet
            }
        }

        public static void SetProgressBarTint(this ProgressBar busyIndicator, Color color)
        {
            // Before Lollipop the drawable is wrapped by DrawableCompat, tinted, then unwrapped
            // and assigned back to the progress bar.
            if ((int)Build.VERSION.SdkInt < (int)BuildVersionCodes.Lollipop)
            {
                // legacy support 
                using (Drawable wrappedDrawable = DrawableCompat.Wrap(busyIndicator.IndeterminateDrawable))
                {
                    DrawableCompat.SetTint(wrappedDrawable, color);
                    busyIndicator.IndeterminateDrawable = (Drawable)DrawableCompat.Unwrap(wrappedDrawable);
                }
            }
            else
            {
                SetColorFilter(busyIndicator.IndeterminateDrawable, color);
            }
        }

        public static void SetDrawable(TextView textView, int resourceId, Context ctx, int position)
        {
            Drawable drawable;
            if ((int)Build.VERSION.SdkInt < (int)BuildVersionCodes.Lollipop)
            {
                // legacy support
                drawable = VectorDrawableCompat.Create(ctx.Resources!, resourceId, ctx.Theme!)!;
            }
            else
            {
                drawable = ctx.Resources!.GetDrawable(resourceId, ctx.Theme)!;
            }

            // SetCompoundDrawablesWithIntrinsicBounds takes left, top, right, bottom, so 1 is
            // left, 2 right, 3 top and 4 bottom; for example, 2 passes the drawable as the third
            // argument. Any other value attaches nothing.
            switch (position)
            {
                case 1:
                    textView.SetCompoundDrawablesWithIntrinsicBounds(drawable, null, null, null);
                    break;
                case 2:
                    textView.SetCompoundDrawablesWithIntrinsicBounds(null, null, drawable, null);
                    break;
                case 3:
                    textView.SetCompoundDrawablesWithIntrinsicBounds(null, drawable, null, null);
                    break;
                case 4:
                    textView.SetCompoundDrawablesWithIntrinsicBounds(null, null, null, drawable);
                    break;
            }

            // Only the managed wrapper is released here; the TextView keeps its own Java reference
            // to the drawable.
            drawable.Dispose();
        }
    }
}
