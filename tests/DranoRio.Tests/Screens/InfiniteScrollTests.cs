/*
 * Tests when InfiniteScrollListener asks for more items. The layout manager reports a fixed first
 * visible position, and the list has 40 items, 10 attached child views and a threshold of 6. A
 * request is raised once, on the scroll that reaches the threshold. IsLoading stays set afterwards
 * and blocks further requests, unless the handler clears it.
 */
using System.Linq;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using DranoRio.Droid.Components.Widgets;
using MvvmCross.DroidX.RecyclerView;
using Xunit;

namespace DranoRio.Tests.Screens
{
    /// <summary>
    /// ExploreView's infinite scroll: 40 walks, 10 item views attached, a threshold of 6.
    /// </summary>
    public class InfiniteScrollTests
    {
        /// <summary>
        /// A two-column grid whose first visible position is fixed by the test, so the scroll
        /// position can be chosen without laying out the list.
        /// </summary>
        private sealed class Grid : PreventAccessibilityGridLayoutManager
        {
            private readonly int _firstVisible;

            public Grid(int firstVisible) : base(Android.App.Application.Context, 2)
            {
                _firstVisible = firstVisible;
            }

            public override int FindFirstVisibleItemPosition() => _firstVisible;
        }

        private static (InfiniteScrollListener, RecyclerView) NewList(int firstVisible)
        {
            // Forty items with ten attached views give the total and visible counts the listener
            // compares.
            var list = new MvxRecyclerView { Adapter = new MvxRecyclerAdapter(null) { ItemsSource = Enumerable.Range(0, 40).ToList() } };
            for (int i = 0; i < 10; i++)
            {
                list.AddView(new View());
            }
            return (new InfiniteScrollListener(new Grid(firstVisible), 6), list);
        }

        /// <summary>
        /// Position 24 plus 10 attached views plus the threshold of 6 reaches the 40 items, and 25
        /// passes it, so both ask. Position 23 gives 39 and does not.
        /// </summary>
        [Theory]
        [InlineData(25, true)]
        [InlineData(24, true)]
        [InlineData(23, false)]
        public void More_walks_are_asked_for_once_within_the_threshold_of_the_end(int firstVisible, bool asked)
        {
            var (listener, list) = NewList(firstVisible);
            var requests = 0;
            listener.LoadMoreEvent += (s, e) => requests++;

            // Two scrolls are made, but at most one request may follow, because IsLoading is still
            // set when the second scroll comes.
            listener.OnScrolled(list, 0, 10);
            listener.OnScrolled(list, 0, 10);

            Assert.Equal(asked ? 1 : 0, requests);
            Assert.Equal(asked, listener.IsLoading);
        }

        /// <summary>
        /// The IsLoading binding clears the flag inside the handler when the load ends at once (no
        /// next page, or the first load still running); paging must go on after that.
        /// </summary>
        [Fact]
        public void A_load_that_ends_at_once_leaves_paging_on()
        {
            var (listener, list) = NewList(30);
            var requests = 0;
            // The handler clears IsLoading at once, so the second scroll asks again and the count
            // is 2.
            listener.LoadMoreEvent += (s, e) =>
            {
                requests++;
                listener.IsLoading = false;
            };

            listener.OnScrolled(list, 0, 10);
            listener.OnScrolled(list, 0, 10);

            Assert.Equal(2, requests);
            Assert.False(listener.IsLoading);
        }
    }
}
