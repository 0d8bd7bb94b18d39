/*
 * Lists the walk's stations as one page of SelectTargetView's tab layout. When the view is
 * created, a StationPreviewAdapter is built from the binding context, the walk's navigation
 * settings, the last viewed point in the route and two colors. List items are then spaced by a
 * decoration, and OnDestroyView disposes and clears the list.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.Core.Content;
using DranoRio.Droid.Utils.Adapters.RecyclerView;
using DranoRio.Droid.Utils.Decorator;
using DranoRio.Models.Entities.Locations;
using DranoRio.ViewModels.WalkView.Fragments.Target;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Plugin.Color.Platforms.Android;
using System;

namespace DranoRio.Droid.Views.WalkView.Fragments.Target
{
    [Register("DranoRio.Droid.Views.WalkView.Fragments.Target.TargetListView")]
    [MvxTabLayoutPresentation(
        FragmentHostViewType = typeof(SelectTargetView),
        TabLayoutResourceId = Resource.Id.themedtablayout,
        ViewPagerResourceId = Resource.Id.ViewPager,
        Title = "Liste",
        AddToBackStack = false
    )]
    public class TargetListView : BaseFragment<TargetListViewModel>
    {
        public static readonly string TAG = nameof(Target.TargetListView);

        private MvxRecyclerView ResultView { get; set; }

        protected override int FragmentId => Resource.Layout.fragment_targetlist;
        protected override string Title => string.Empty;

        public TargetListView() { }
        public TargetListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// Returns a fragment with no arguments; all setup comes from the view model in
        /// OnViewCreated.
        /// </summary>
        public static TargetListView NewInstance()
        {
            return new TargetListView();
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            var walk = ViewModel.Walk;
            // The adapter is given two colors: light gray resolved from resources, and the
            // branding's secondary color converted to an Android color.
            var disabled = new Android.Graphics.Color(ContextCompat.GetColor(Activity, Resource.Color.light_gray));
            var fixedCustomOrder = MvxColorExtensions.ToNativeColor(ViewModel.Branding.SecondaryColor);

            ResultView = (MvxRecyclerView)view.FindViewById(Resource.Id.listview);
            // The navigation flags and last viewed point are read here, once per created view, and
            // the adapter is given those values.
            ResultView.Adapter = new StationPreviewAdapter(
                (IMvxAndroidBindingContext)BindingContext,
                walk.Navigation.Settings.IsNavigationEnabled,
                walk.Navigation.Settings.IsFixedEntryEnabled,
                walk.Navigation.Settings.IsFixedOrderEnabled, 
                walk.Navigation.LastViewedPointInRoute,
                disabled,
                fixedCustomOrder
            );

            // add space between elements
            ResultView.AddItemDecoration(new LinearLayoutSpaceItemDecoration((int)Resources.GetDimension(Resource.Dimension.list_padding_middle), false, false));
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();

            // The list is disposed and cleared along with the view, and a new one is looked up
            // when the view is created again.
            ResultView?.Dispose();
            ResultView = null;
        }
    }
}
