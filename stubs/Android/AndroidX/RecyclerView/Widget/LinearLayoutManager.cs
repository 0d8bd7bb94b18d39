// Stands in for AndroidX.RecyclerView's LinearLayoutManager. Nothing is laid out here, so no item
// is visible (-1).
namespace AndroidX.RecyclerView.Widget
{
    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public LinearLayoutManager(Android.Content.Context context)
        {
        }

        public virtual int FindFirstVisibleItemPosition()
        {
            return -1;
        }
    }
}
