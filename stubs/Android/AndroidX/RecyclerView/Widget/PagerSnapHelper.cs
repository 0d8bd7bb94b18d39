// Stands in for AndroidX.RecyclerView's PagerSnapHelper: a list that comes to rest one whole item
// at a time. Nothing scrolls here.
namespace AndroidX.RecyclerView.Widget
{
    public class PagerSnapHelper : Java.Lang.Object
    {
        public void AttachToRecyclerView(RecyclerView recyclerView)
        {
        }
    }
}
