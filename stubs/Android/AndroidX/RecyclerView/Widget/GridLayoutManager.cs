// Stands in for AndroidX.RecyclerView's GridLayoutManager: rows of SpanCount items.
namespace AndroidX.RecyclerView.Widget
{
    public class GridLayoutManager : LinearLayoutManager
    {
        public GridLayoutManager(Android.Content.Context context, int spanCount) : base(context)
        {
            SpanCount = spanCount;
        }

        public int SpanCount { get; }
    }
}
