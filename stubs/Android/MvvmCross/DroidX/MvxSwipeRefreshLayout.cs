// Stands in for MvvmCross's bindable SwipeRefreshLayout, named in layouts.
namespace MvvmCross.DroidX
{
    public class MvxSwipeRefreshLayout : AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout
    {
    }
}
