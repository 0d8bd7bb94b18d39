// Stands in for AndroidX.ConstraintLayout's ConstraintLayout, named in layouts.
using Android.Content;

namespace AndroidX.ConstraintLayout.Widget
{
    public class ConstraintLayout : Android.Views.ViewGroup
    {
        public ConstraintLayout(Context context)
        {
        }
    }
}
