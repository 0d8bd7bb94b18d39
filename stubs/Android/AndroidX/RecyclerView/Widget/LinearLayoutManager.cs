// Stands in for AndroidX.RecyclerView's LinearLayoutManager. Nothing is laid out here, so no item
// is visible (-1).
namespace AndroidX.RecyclerView.Widget
{
    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;

        public LinearLayoutManager(Android.Content.Context context)
        {
        }

        public LinearLayoutManager(Android.Content.Context context, int orientation, bool reverseLayout)
        {
        }

        public virtual int FindFirstVisibleItemPosition()
        {
            return -1;
        }
    }
}
