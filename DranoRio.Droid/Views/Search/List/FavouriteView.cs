/*
 * Tab fragment in the search list host that shows favourites in a two-column grid with a tinted
 * progress bar. Each time it becomes user-visible it tells its view model that the view is
 * appearing. OnDestroyView disposes the grid and progress bar wrappers and clears their fields.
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
	[Android.Runtime.Register("DranoRio.Droid.Views.Search.List.FavouriteView")]
	[MvxTabLayoutPresentation(TabLayoutResourceId = Resource.Id.Tabs_Search, ViewPagerResourceId = Resource.Id.ViewPager_Search, Title = "Liste", ActivityHostViewModelType = typeof(ListSearchViewModel))]
	public class FavouriteView : BaseFragment<FavouriteViewModel>
	{
		public static readonly string TAG = "FavouriteView";

		private MvxRecyclerView ResultView { get; set; }
		private ProgressBar BusyIndicator { get; set; }

		protected override string Title => string.Empty;

		protected override int FragmentId => Resource.Layout.view_favourite;

		public FavouriteView()
		{
		}

		public FavouriteView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference,
			transfer)
		{
		}

		public static FavouriteView NewInstance()
		{
			return new FavouriteView();
		}


		/// <summary>
		/// ViewAppearing runs every time the hint is set to true, including each return to this
		/// tab, and setting false only updates the base.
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

			ResultView = view.FindViewById<MvxRecyclerView>(Resource.Id.Favourite_View);
			ResultView.SetLayoutManager(new PreventAccessibilityGridLayoutManager(Activity, 2));
			// The spacing is the dp5 dimension in pixels, truncated to int, and the 2 matches the
			// span count of the layout manager above.
			ResultView.AddItemDecoration(new GridSpaceItemDecoration(2, (int) Resources.GetDimension(Resource.Dimension.dp5), true));

			BusyIndicator = view.FindViewById<ProgressBar>(Resource.Id.Favourite_Progress);
			// ContextCompat.GetColor resolves the colour resource to an ARGB int, which is wrapped
			// in Color for the tint.
			BusyIndicator.SetProgressBarTint(new Color(AndroidX.Core.Content.ContextCompat.GetColor(Activity, Resource.Color.digi_green)));

			return view;
		}

		/// <summary>
		/// The wrappers are disposed after the base call and the fields cleared, so nothing holds
		/// the old view.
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
