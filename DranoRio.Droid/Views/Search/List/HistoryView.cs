/*
 * Tab fragment in the search list host that shows history entries in a two-column grid with a
 * tinted busy indicator. Becoming user-visible calls the view model's ViewAppearing. The grid and
 * indicator are looked up in OnCreateView and released in OnDestroyView.
 */
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using FenbeFen.Libraries.Droid.Compat;
using DranoRio.Droid.Components.Widgets;
using DranoRio.Droid.Utils.Decorator;
using DranoRio.ViewModels.Search;
using DranoRio.ViewModels.Search.List;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using System;
namespace DranoRio.Droid.Views.Search.List
{
	[Android.Runtime.Register("DranoRio.Droid.Views.Search.List.HistoryView")]
	[MvxTabLayoutPresentation(TabLayoutResourceId = Resource.Id.Tabs_Search, ViewPagerResourceId = Resource.Id.ViewPager_Search, Title = "Liste", ActivityHostViewModelType = typeof(ListSearchViewModel))]
	public class HistoryView : BaseFragment<HistoryViewModel>
	{
		public static readonly string TAG = "HistoryView";

		private MvxRecyclerView ResultView { get; set; }
		private ProgressBar BusyIndicator { get; set; }

		protected override string Title => string.Empty;

		protected override int FragmentId => Resource.Layout.view_history;

		public HistoryView()
		{
		}

		public HistoryView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference,
			transfer)
		{
		}

		public static HistoryView NewInstance()
		{
			return new HistoryView();
		}


		/// <summary>
		/// The hint setter fires on each tab switch, so every switch back to this tab calls
		/// ViewAppearing, and a false value only reaches the base.
		/// </summary>
		public override bool UserVisibleHint
		{
			get => base.UserVisibleHint;
			set
			{
				base.UserVisibleHint = value;
				if (value) ViewModel.ViewAppearing();
			}
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View view = base.OnCreateView(inflater, container, savedInstanceState);

			ResultView = view.FindViewById<MvxRecyclerView>(Resource.Id.History_View);
			// A new two-column layout manager is created for each view, and the spacing decoration
			// below uses the same span count of 2.
			ResultView.SetLayoutManager(new PreventAccessibilityGridLayoutManager(Activity, 2));
			ResultView.AddItemDecoration(new GridSpaceItemDecoration(2, (int) Resources.GetDimension(Resource.Dimension.dp5), true));

			BusyIndicator = view.FindViewById<ProgressBar>(Resource.Id.History_Progress);
			// The tint colour comes from the digi_green resource, resolved against the Activity.
			BusyIndicator.SetProgressBarTint(new Color(AndroidX.Core.Content.ContextCompat.GetColor(Activity, Resource.Color.digi_green)));

			return view;
		}

		/// <summary>
		/// Both fields are set again by the next OnCreateView, so clearing them here only drops the
		/// old view's wrappers.
		/// </summary>
		public override void OnDestroyView()
		{
			base.OnDestroyView();

			ResultView?.Dispose();
			ResultView = null;

			BusyIndicator?.Dispose();
			BusyIndicator = null;
		}
	}
}
