using Android.Content;
using Android.Runtime;
using Android.Util;
using AndroidX.AppCompat.Widget;
using FenbeFen.Libraries.Droid.Compat;

namespace DranoRio.Droid.Components.Controls
{
    /// <summary>
    /// The search field of the explore tab (List_Search), with an icon in front of the text.
    /// </summary>
    [Register("DranoRio.Droid.Components.Controls.CancelableEditText")]
    public class CancelableEditText : AppCompatEditText
    {
        public CancelableEditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// Shows the drawable at the start of the field.
        /// </summary>
        public void SetDrawable(int drawableRes, Context ctx)
        {
            Functions.SetDrawable(this, drawableRes, ctx, 1);
        }
    }
}
