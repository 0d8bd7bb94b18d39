/*
 * Hosts a tabbed screen with a toolbar, a tab layout and a view pager. OnViewCreated looks the
 * views up. OnActivityCreated then locks the host activity to portrait, installs the toolbar,
 * awaits the view model's ShowInitialViewModelsCommand, gives the tabs icons and moves the pager
 * to the initial page. A selected tab shows its icon at alpha 255 and any other tab at 125. The
 * listener that keeps this up is registered only between OnResume and OnPause.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Content;
using FenbeFen.Libraries.Droid.Compat;
using DranoRio.Droid.Components.Controls;
using DranoRio.ViewModels.WalkView;
using DranoRio.ViewModels.WalkView.Fragments;
using Google.Android.Material.Tabs;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Plugin.Color.Platforms.Android;
using System;
using static Google.Android.Material.Tabs.TabLayout;
using DranoRio.Utils.Extensions;
using Android.Content.PM;
using DranoRio.Framework;

namespace DranoRio.Droid.Views.WalkView.Fragments
{
    /// <summary>
    /// Shown in the activity's content frame with slide animations and not put on the back stack.
    /// </summary>
    [Register(nameof(SelectTargetView))]
    [MvxFragmentPresentation(typeof(FragmentViewModel), Resource.Id.content_frame, false,
        enterAnimation: Resource.Animation.slide_to_left,
        exitAnimation: Resource.Animation.slide_to_right,
        AddToBackStack = false
    )]
    public class SelectTargetView : BaseFragment<SelectTargetViewModel>, IOnTabSelectedListener
    {
        public static readonly string TAG = nameof(SelectTargetView);
        private Toolbar Toolbar { get; set; }
        private ThemedTabLayout TabLayout { get; set; }
        private HackyViewPager ViewPager { get; set; }

        protected override string Title => nameof(Resource.String.PageTitle).Localize(string.Empty, nameof(SelectTargetViewModel));

        public SelectTargetView() { }
        public SelectTargetView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            Toolbar = view.FindViewById<Toolbar>(Resource.Id.toolbar);
            TabLayout = view.FindViewById<ThemedTabLayout>(Resource.Id.themedtablayout);
            ViewPager = view.FindViewById<HackyViewPager>(Resource.Id.ViewPager);
        }

        public override async void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            (Activity as FragmentView).RequestedOrientation = ScreenOrientation.Portrait;
            (Activity as FragmentView).SetToolbar(Toolbar);

            await ViewModel.ShowInitialViewModelsCommand.ExecuteAsync();
            // The view may have been destroyed while the command ran; OnDestroyView cleared the tabs.
            if (TabLayout == null)
                return;
            // Tab styling waits for the command because it reads tab 0, and tab 1 when the map is
            // enabled, by index.
            SetTabIcons();
            ViewPager.CurrentItem = ViewModel.InitialVisibleIndex;
        }

        protected override int FragmentId => Resource.Layout.fragment_selecttarget;


        /// <summary>
        /// The first tab gets the notes icon at full alpha. Only when the map view is enabled does
        /// the second tab get a location icon at alpha 125. Text is cleared so tabs show icons
        /// only, and the localized content description still labels them for accessibility.
        /// </summary>
        private void SetTabIcons()
        {
            TabLayout.Tab tab = TabLayout.GetTabAt(0);
            tab.SetIcon(Resource.Drawable.notes);
            tab.SetContentDescription(nameof(Resource.String.ShowListView).Localize(string.Empty, nameof(SelectTargetViewModel)));
            tab.SetText(string.Empty);
            tab.Icon.Alpha = 255;
            SetTabIconColor(tab, Resource.Color.colorPrimary);
            if (ViewModel.IsMapViewEnabled)
            {
                tab = TabLayout.GetTabAt(1);
                tab.SetIcon(Resource.Drawable.location_back_black);
                tab.SetContentDescription(nameof(Resource.String.ShowMapView).Localize(string.Empty, nameof(SelectTargetViewModel)));
                tab.SetText(string.Empty);
                tab.Icon.Alpha = 125;
                SetTabIconColor(tab, Resource.Color.colorPrimary);
            }
        }

        private void SetTabIconColor(TabLayout.Tab tab, int color)
        {
            // ContextCompat resolves the color resource id to an ARGB int for the activity's
            // theme, and the filter tints the icon with it.
            var finalColor = ContextCompat.GetColor(Activity, color);
            tab.Icon.SetColorFilter(new Android.Graphics.Color(finalColor));
        }

        /// <summary>
        /// The listener callbacks only change icon alpha: 255 for a selected or reselected tab, 125
        /// for a tab that loses selection.
        /// </summary>
        public void OnTabReselected(TabLayout.Tab tab)
        {
            tab.Icon.Alpha = 255;
        }

        public void OnTabSelected(TabLayout.Tab tab)
        {
            tab.Icon.Alpha = 255;
        }

        public void OnTabUnselected(TabLayout.Tab tab)
        {
            tab.Icon.Alpha = 125;
        }

        public override void OnResume()
        {
            base.OnResume();

            // The listener is added only while the tab layout is visible, and OnPause checks the
            // same condition before removing it.
            if (TabLayout.Visibility == ViewStates.Visible)
            {
                TabLayout.AddOnTabSelectedListener(this);

                // SetTabIcons leaves tab 0 bright and tab 1 dim, and selections made while no
                // listener was registered leave it that way, so the look is swapped here. Example:
                // two tabs with position 1 selected, so tab 1 gets 255 and tab 0 gets 125.
                if (TabLayout.TabCount > 1 && TabLayout.SelectedTabPosition > 0)
                {
                    OnTabSelected(TabLayout.GetTabAt(1));
                    OnTabUnselected(TabLayout.GetTabAt(0));
                }
            }
        }

        public override void OnPause()
        {
            base.OnPause();
            if (TabLayout.Visibility == ViewStates.Visible)
            {
                TabLayout.RemoveOnTabSelectedListener(this);
            }
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();

            // Disposing releases the managed wrappers of these Java views when the view goes away.
            Toolbar?.Dispose();
            Toolbar = null;
            TabLayout?.Dispose();
            TabLayout = null;
        }
    }
}
