// Stands in for AndroidX.SwipeRefreshLayout's SwipeRefreshLayout: whether it shows that it refreshes.
namespace AndroidX.SwipeRefreshLayout.Widget
{
    public class SwipeRefreshLayout : Android.Views.ViewGroup
    {
        public bool Refreshing { get; set; }
    }
}
