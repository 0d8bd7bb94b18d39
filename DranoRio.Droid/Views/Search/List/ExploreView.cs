/*
 * Tab fragment in the search list host that shows explore results in a two-column grid with
 * infinite scrolling. OnCreateView builds on the base view and wires the grid and a scroll
 * listener. It also adds a binding that tells the listener while the view model's load-more task
 * is still running. The listener's LoadMoreEvent runs ShowMoreWalksCommand only while the fragment
 * is resumed, and OnDestroyView disposes the views and the listener.
 */
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using FenbeFen.Libraries.Droid.Compat;
using DranoRio.Droid.Components.Controls;
using DranoRio.Droid.Components.Widgets;
using DranoRio.Droid.Utils.Adapters.RecyclerView;
using DranoRio.Droid.Utils.Decorator;
using DranoRio.Models.Entities.Walks;
using DranoRio.ViewModels.Search;
using DranoRio.ViewModels.Search.List;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using System;
namespace DranoRio.Droid.Views.Search.List
{
	[Android.Runtime.Register("DranoRio.Droid.Views.Search.List.ExploreView")]
	[MvxTabLayoutPresentation(TabLayoutResourceId = Resource.Id.Tabs_Search, ViewPagerResourceId = Resource.Id.ViewPager_Search, Title = "Liste", ActivityHostViewModelType = typeof(ListSearchViewModel))]
	public class ExploreView : BaseFragment<ExploreViewModel>
	{
		public static readonly string TAG = "ExploreView";

		/// <summary>
		/// Grid position of the last clicked item, set by OnItemClick.
		/// </summary>
		public int SelectedListItem { get; set; }

		private MvxRecyclerView ResultView { get; set; }
		private CancelableEditText SearchBar { get; set; }
		private ProgressBar BusyIndicator { get; set; }

		private InfiniteScrollListener ScrollListener { get; set; }

		protected override string Title => string.Empty;

		protected override int FragmentId => Resource.Layout.view_search;

		public ExploreView()
		{
		}

		/// <summary>
		/// Constructor the Android runtime uses when it needs a managed wrapper for an existing
		/// Java object.
		/// </summary>
		public ExploreView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public static ExploreView NewInstance()
		{
			return new ExploreView();
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View view = base.OnCreateView(inflater, container, savedInstanceState);

			// The same layout manager instance goes to both the recycler and the scroll listener
			// below.
			PreventAccessibilityGridLayoutManager layoutManager = new PreventAccessibilityGridLayoutManager(Activity, 2);

			ResultView = view.FindViewById<MvxRecyclerView>(Resource.Id.List_Result);
			ResultView.SetLayoutManager(layoutManager);
			ResultView.AddItemDecoration(new GridSpaceItemDecoration(2, (int) Resources.GetDimension(Resource.Dimension.dp5), true));
			// HasFixedSize tells the recycler that adapter changes do not alter its own size.
			ResultView.HasFixedSize = true;

			ScrollListener = new InfiniteScrollListener(layoutManager, 6);
			ResultView.AddOnScrollListener(ScrollListener);

			MvxFluentBindingDescriptionSet<ExploreView, ExploreViewModel> set = this.CreateBindingSet<ExploreView, ExploreViewModel>();

			/*
			 * Show More Walks 
			 */
			set.Bind(ScrollListener)
				.For(s => s.IsLoading)
				.To(vm => vm.InfiniteScrollTask.IsNotCompleted);

			// Once applied, IsLoading on the listener follows InfiniteScrollTask.IsNotCompleted,
			// so it is true while more walks are still loading.
			set.Apply();

			BusyIndicator = view.FindViewById<ProgressBar>(Resource.Id.List_Progress);
			BusyIndicator.SetProgressBarTint(new Color(AndroidX.Core.Content.ContextCompat.GetColor(Activity, Resource.Color.digi_green)));

			SearchBar = view.FindViewById<CancelableEditText>(Resource.Id.List_Search);
			SearchBar.SetDrawable(Resource.Drawable.icon_search, Activity);

			return view;
		}

		private void OnItemClick(object sender, SelectedItemRecyclerAdapter.SelectedItemEventArgs e)
		{
			SelectedListItem = e.Position;
			// The 'as' cast yields null when the data context is not a ListEntityWrap<Walk>.
			ViewModel.SelectedItemChangedCommand.Execute(e.DataContext as Models.Entities.UI.ListEntityWrap<Walk>);
		}

		private void InfiniteLoadMore(object sender, EventArgs e)
		{
			ViewModel.ShowMoreWalksCommand.Execute();
		}

		public override void OnResume()
		{
			base.OnResume();
			// Subscribed here and removed in OnPause, so loading more happens only while resumed
			// and the handler is never attached twice.
			ScrollListener.LoadMoreEvent += InfiniteLoadMore;
		}

		public override void OnPause()
		{
			base.OnPause();
			ScrollListener.LoadMoreEvent -= InfiniteLoadMore;
		}

		/// <summary>
		/// The listener is disposed with the view and made again in OnCreateView, so a new view
		/// gets a fresh listener before OnResume subscribes to it.
		/// </summary>
		public override void OnDestroyView()
		{
			base.OnDestroyView();
			SearchBar?.Dispose();
			SearchBar = null;

			BusyIndicator?.Dispose();
			BusyIndicator = null;

			ResultView?.Dispose();
			ResultView = null;

			ScrollListener?.Dispose();
			ScrollListener = null;
		}
	}
}
