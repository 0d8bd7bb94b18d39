/*
 * Shows a station page inside StationPagerView with a row of area tabs. Tab changes can come from
 * the user, the view model's starting tab, or StationViewChangeRequestMessage messages. While
 * resumed, the fragment subscribes to those messages and attaches a listener that records the
 * current tab. OnPause undoes both, and OnDestroyView releases the listener and the tab layout.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using DranoRio.Droid.Bindings.Controls;
using DranoRio.Droid.Utils.Listeners.TabLayout;
using DranoRio.Enumeration;
using DranoRio.Framework.Messages;
using DranoRio.ViewModels.WalkView.Fragments.Station;
using Google.Android.Material.Tabs;
using MvvmCross;
using MvvmCross.Logging;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Plugin.Messenger;
using System;

namespace DranoRio.Droid.Views.WalkView.Fragments.Station
{
    [Register("StationView")]
    [MvxFragmentPresentation(fragmentContentId: Resource.Id.content_frame, 
        fragmentHostViewType: typeof(StationPagerView),
        AddToBackStack = false
    )]
    public class StationView : BaseFragment<StationViewModel>
    {
        public static readonly string TAG = nameof(StationView);

        private MvxTabLayout AreaTabLayout { get; set; }
        private StationListener AreaTabListener { get; set; }
        /// <summary>
        /// Set only between OnResume and OnPause. Disposing the token ends the messenger
        /// subscription, so requests stop arriving.
        /// </summary>
        private MvxSubscriptionToken TabChangeRequestToken { get; set; }

        protected override string Title => ViewModel.Target.Station.Translation.Title;
        protected override int FragmentId => Resource.Layout.fragment_stationview;


        public StationView() { }
        public StationView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }


        #region events
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // A new listener is made for each view, and OnDestroyView disposes it. Its CurrentItem
            // is the tab that Close selects again.
            AreaTabListener = new StationListener();
            AreaTabLayout = view.FindViewById<MvxTabLayout>(Resource.Id.segment);
        }

        private void OnTabChangeRequest(StationViewChangeRequestMessage request)
        {
            // A zero handle means the Java peer is gone, so tab requests arriving after that are
            // ignored.
            if (AreaTabLayout.Handle != IntPtr.Zero)
            {
                if (request.Request != Enums.StationViewTabBarItem.Close)
                {
                    // Close is not a tab. It reselects the tab the listener last recorded.
                    AreaTabLayout.SelectTab((int)request.Request);
                }
                else
                {
                    AreaTabLayout.SelectTab((int)AreaTabListener.CurrentItem);
                }
            }
        }

        public override void OnResume()
        {
            base.OnResume();

            // attach Tab event
            TabChangeRequestToken = Mvx.IoCProvider.Resolve<IMvxMessenger>().Subscribe<StationViewChangeRequestMessage>(OnTabChangeRequest);
            // The listener is attached before the initial SelectTab below, so it is told about
            // that selection as well.
            AreaTabLayout.AddOnTabSelectedListener(AreaTabListener);

            // initial tab
            if (ViewModel.CurrentSelectedAreaTab != Enums.StationViewTabBarItem.INFORMATION)
            {
                // The enum value is used directly as the tab index, so the enum members must
                // follow the tab order. For INFORMATION no tab is selected here.
                AreaTabLayout.SelectTab((int)ViewModel.CurrentSelectedAreaTab);
            }
        }

        public override void OnPause()
        {
            // detatch Tab event
            TabChangeRequestToken?.Dispose();
            // Undoes both registrations from OnResume, in the same pairing, so a later OnResume
            // never adds them twice.
            AreaTabLayout.RemoveOnTabSelectedListener(AreaTabListener);

            base.OnPause();
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();

            AreaTabListener?.Dispose();
            AreaTabListener = null;
            AreaTabLayout?.Dispose();
            AreaTabLayout = null;
        }
        #endregion
    }
}
