// Stands in for AndroidX.CoordinatorLayout's CoordinatorLayout.
using Android.Views;

namespace AndroidX.CoordinatorLayout.Widget
{
    public class CoordinatorLayout : ViewGroup
    {
        public new class LayoutParams : MarginLayoutParams
        {
            public int Gravity { get; set; }
        }
    }
}
