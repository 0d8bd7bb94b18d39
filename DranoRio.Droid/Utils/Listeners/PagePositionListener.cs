using System.Windows.Input;
using AndroidX.RecyclerView.Widget;

namespace DranoRio.Droid.Utils.Listeners
{
    /// <summary>
    /// For a list that pages one item at a time: once it comes to rest, the position of the item
    /// shown is handed to the command.
    /// </summary>
    public class PagePositionListener : RecyclerView.OnScrollListener
    {
        private readonly LinearLayoutManager _layoutManager;
        private readonly ICommand _positionChanged;

        public PagePositionListener(LinearLayoutManager layoutManager, ICommand positionChanged)
        {
            _layoutManager = layoutManager;
            _positionChanged = positionChanged;
        }

        /// <summary>
        /// Lays the list out in a horizontal row that comes to rest one whole item at a time, and
        /// hands the position of the item shown to the command.
        /// </summary>
        public static void AttachTo(RecyclerView pages, ICommand positionChanged)
        {
            var layoutManager = new LinearLayoutManager(pages.Context, LinearLayoutManager.Horizontal, false);
            pages.SetLayoutManager(layoutManager);
            new PagerSnapHelper().AttachToRecyclerView(pages);
            pages.AddOnScrollListener(new PagePositionListener(layoutManager, positionChanged));
        }

        public override void OnScrollStateChanged(RecyclerView recyclerView, int newState)
        {
            base.OnScrollStateChanged(recyclerView, newState);

            var position = _layoutManager.FindFirstVisibleItemPosition();
            if (newState == RecyclerView.ScrollStateIdle && position >= 0)
                _positionChanged.Execute(position);
        }
    }
}
