/*
 * Information page of the walk, placed in the walk host's content frame with no back-stack entry.
 * It finds its toolbar when the view is created. Once the activity exists, it locks portrait and
 * gives the toolbar to FragmentView.SetToolbar so the drawer toggle appears. The toolbar wrapper
 * is disposed on detach.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.AppCompat.Widget;
using DranoRio.Utils.Extensions;
using DranoRio.ViewModels.WalkView;
using DranoRio.ViewModels.WalkView.Fragments;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace DranoRio.Droid.Views.WalkView.Fragments
{
    [Register("InformationView")]
    [MvxFragmentPresentation(typeof(FragmentViewModel), Resource.Id.content_frame, AddToBackStack = false)]
    public class InformationView : BaseFragment<InformationViewModel>
    {
        public static readonly string TAG = "InformationView";

        protected override string Title => "PageTitle".Localize("", "InformationViewModel");

        private Toolbar Toolbar { get; set; }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // OnViewCreated runs before OnActivityCreated, so the toolbar is ready when it is
            // passed on.
            Toolbar = view.FindViewById<Toolbar>(Resource.Id.view_toolbar);
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);

            // The cast expects the host to be FragmentView, the activity that the presentation
            // attribute's FragmentViewModel host provides.
            var activity = Activity as FragmentView;
            activity.RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            activity.SetToolbar(Toolbar);
        }

        protected override int FragmentId
        {
            get
            {
                return Resource.Layout.fragment_informations;
            }
        }

        public static InformationView NewInstance()
        {
            var fragment = new InformationView();
            return fragment;
        }

        public override void OnDetach()
        {
            Toolbar?.Dispose();
            base.OnDetach();
        }
    }
}
