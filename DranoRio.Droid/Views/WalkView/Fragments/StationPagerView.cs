/*
 * Hosts the station pager layout and passes its toolbar to the host activity. On a fresh creation
 * it starts navigation to the station through the view model. The IntPtr constructor lets the
 * Android runtime create a managed wrapper for an existing Java instance.
 */
using System;
using Android.Runtime;
using Android.Views;
using DranoRio.Utils.Extensions;
using DranoRio.ViewModels.WalkView.Fragments;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace DranoRio.Droid.Views.WalkView.Fragments
{
    [Register("StationPagerView")]
    [MvxFragmentPresentation(
        typeof(ViewModels.WalkView.FragmentViewModel),
        Resource.Id.walk_content_frame,
        false,
        Resource.Animation.right_in,
        Resource.Animation.left_out,
        AddToBackStack = false)]
    public class StationPagerView : BaseFragment<StationPagerViewModel>
    {
        public static readonly string TAG = "StationView";
        private AndroidX.AppCompat.Widget.Toolbar Toolbar { get; set; }

        protected override int FragmentId => Resource.Layout.fragment_walk_station_pager;

        protected override string Title => "PageTitle".Localize("", "StationViewModel");

        public StationPagerView()
        {
        }

        public StationPagerView(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public override void OnViewCreated(View view, Android.OS.Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            Toolbar = view.FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
        }

        public override void OnActivityCreated(Android.OS.Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            ((FragmentView)Activity).SetToolbar(Toolbar);

            // savedInstanceState is null only on a fresh creation; after a restore the navigation
            // is not started again.
            if (savedInstanceState == null)
                ViewModel.NavigateToStationCommand.ExecuteAsync();
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            Toolbar?.Dispose();
            // Cleared after disposal so a recreated view sets a new toolbar in OnViewCreated.
            Toolbar = null;
        }
    }
}
