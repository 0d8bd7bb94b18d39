/*
 * Scroll helpers for RecyclerView lists. ScrollFlingListener pauses FFImageLoading work while a
 * list settles after a fling and resumes it once scrolling stops. InfiniteScrollListener adds a
 * load-more trigger when the first visible position comes within a threshold of the end; it sets
 * IsLoading as it fires, and the caller has to clear IsLoading, or no further loads are requested.
 * PreventAccessibilityGridLayoutManager leaves per-item accessibility node info unfilled.
 */
using System;
using AndroidX.RecyclerView.Widget;
using FFImageLoading;
using MvvmCross;
using MvvmCross.Logging;
using LinearLayoutManager = AndroidX.RecyclerView.Widget.LinearLayoutManager;
using GridLayoutManager = AndroidX.RecyclerView.Widget.GridLayoutManager;
using Android.Views;
using AndroidX.Core.View.Accessibility;

namespace DranoRio.Droid.Components.Widgets
{
    public class InfiniteScrollListener : ScrollFlingListener
    {
        #region Events

        public delegate void LoadMoreEventHandler(object sender, EventArgs e);

        public event LoadMoreEventHandler LoadMoreEvent;
        #endregion

        #region Properties

        private LinearLayoutManager LayoutManager { get; }
        public bool IsLoading { get; set; }
        private int VisibelThreshold { get; }
        #endregion

        #region Constructors
        public InfiniteScrollListener(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        /// <summary>
        /// Default threshold is 6.
        /// </summary>
        public InfiniteScrollListener(LinearLayoutManager layoutManager, int visibleThreshold = 6)
        {
            LayoutManager = layoutManager;
            VisibelThreshold = visibleThreshold;
        }
        #endregion

        #region Public Methods
        public override void OnScrolled(RecyclerView recyclerView, int dx, int dy)
        {
            base.OnScrolled(recyclerView, dx, dy);

            if (IsLoading)
                return;

            try
            {
                var count = recyclerView.ChildCount;
                var itemCount = recyclerView.GetAdapter().ItemCount;
                var pos = LayoutManager?.FindFirstVisibleItemPosition() ?? 0;

                // With 50 items, 10 attached children and threshold 6, the test is 50 - 10 <= pos
                // + 6, so loading starts once the first visible position reaches 34. Without a
                // layout manager pos is 0.
                if (itemCount - count <= pos + VisibelThreshold)
                {
                    // Set before the handlers run, so a handler that finishes at once can clear it.
                    IsLoading = true;
                    LoadMoreEvent(this, EventArgs.Empty);
                }
            }
            catch (Exception e)
            {
                // Errors are logged only when a logger is registered and are swallowed either way,
                // so scrolling carries on.
                if (Mvx.IoCProvider.CanResolve<IMvxLog>())
                    Mvx.IoCProvider.Resolve<IMvxLog>().ErrorException("Infinite-Scroll error", e);
            }
        }
        #endregion
    }

    public class ScrollFlingListener : RecyclerView.OnScrollListener
    {
        public ScrollFlingListener() : base()
        {
        }

        public ScrollFlingListener(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }
        public override void OnScrollStateChanged(RecyclerView recyclerView, int newState)
        {
            base.OnScrollStateChanged(recyclerView, newState);

            switch (newState)
            {
                case RecyclerView.ScrollStateIdle:
                    // ScrollStateDragging falls through to default and leaves the pause state
                    // unchanged.
                    ImageService.Instance.SetPauseWork(false);
                    break;
                case RecyclerView.ScrollStateSettling:
                    ImageService.Instance.SetPauseWork(true);
                    break;
                default:
                    break;
            }
        }

    }

    public class PreventAccessibilityGridLayoutManager : GridLayoutManager
    {
        public PreventAccessibilityGridLayoutManager(Android.Content.Context ctx, int count) : base(ctx, count)
        {
        }
        /// <summary>
        /// The base call is left out, so items get none of the per-item information the grid layout
        /// manager would normally fill in.
        /// </summary>
        public override void OnInitializeAccessibilityNodeInfoForItem(RecyclerView.Recycler recycler, RecyclerView.State state, View host, AccessibilityNodeInfoCompat info)
        {

        }
    }
}
