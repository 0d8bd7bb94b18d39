// Stands in for Material's TextInputLayout. Nothing is drawn here.
using Android.Content.Res;

namespace Google.Android.Material.TextField
{
    public class TextInputLayout : global::Android.Widget.FrameLayout
    {
        public ColorStateList HintTextColor { get; set; }
    }
}
