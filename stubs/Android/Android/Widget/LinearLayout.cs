// Stands in for Mono.Android's Android.Widget.LinearLayout, named in layouts.
using Android.Views;

namespace Android.Widget
{
    public class LinearLayout : ViewGroup
    {
    }
}
