// Stands in for Mono.Android's Android.Widget.FrameLayout.
using Android.Views;

namespace Android.Widget
{
    public class FrameLayout : ViewGroup
    {
    }
}
