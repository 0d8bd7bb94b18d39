// Stands in for AndroidX.AppCompat's AppCompatEditText.
namespace AndroidX.AppCompat.Widget
{
    public class AppCompatEditText : Android.Widget.EditText
    {
        public AppCompatEditText()
        {
        }

        /// <summary>
        /// Context and attributes are ignored here; AndroidX styles the view from them.
        /// </summary>
        public AppCompatEditText(Android.Content.Context context, Android.Util.IAttributeSet attrs)
        {
        }
    }
}
