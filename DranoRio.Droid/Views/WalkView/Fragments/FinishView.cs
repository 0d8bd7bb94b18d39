/*
 * Final page of the walk, shown in the walk host's content frame without a back-stack entry. It
 * supplies its layout and a localized accessibility title to the base fragment, and locks the host
 * activity to portrait once the activity is created.
 */
using Android.Content.PM;
using Android.OS;
using Android;
using Android.App;
using Android.Runtime;
using Google.Android.Material.Snackbar;
using static Android.OS.Build;
using AndroidX.Core.Content;
using DranoRio.ViewModels.WalkView;
using DranoRio.ViewModels.WalkView.Fragments;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using DranoRio.Utils.Extensions;

namespace DranoRio.Droid.Views.WalkView.Fragments
{
     [Register("FinishView")]
    [MvxFragmentPresentation(typeof(FragmentViewModel), Resource.Id.content_frame, AddToBackStack = false)]
    public class FinishView : BaseFragment<FinishViewModel>
    {
        public static readonly string TAG = "FinishView";

        protected override int FragmentId
        {
            get
            {
                return Resource.Layout.fragment_finish;
            }
        }

        protected override string Title => "PageTitleAccessibility".Localize("", "FinishViewModel");

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            // The host activity declares an unspecified orientation, so each page applies its own
            // lock.
            Activity.RequestedOrientation = ScreenOrientation.Portrait;
        }

        public static FinishView NewInstance()
        {
            return new FinishView();
        }
    }
}
