/*
 * Hosts the walk screens in an activity with a start-side navigation drawer. The toolbar toggle is
 * a DrawerArrowDrawable, animated as the drawer slides. Fragments shown in the activity's content
 * frame hand their toolbar to SetToolbar, which installs it as the action bar. While resumed, the
 * activity subscribes to WalkViewChangeRequestMessage and closes an open drawer on each message.
 * The back button publishes an exit request when the view model reports the walk closed, and
 * otherwise toggles the drawer.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Graphics.Drawable;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Content;
using AndroidX.DrawerLayout.Widget;
using DranoRio.Framework.Messages;
using DranoRio.ViewModels.WalkView;
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using System;

namespace DranoRio.Droid.Views.WalkView
{
    /// <summary>
    /// Orientation and screen-size changes are handled without recreating the activity; individual
    /// fragments lock the orientation themselves.
    /// </summary>
    [Activity(
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize,
        ScreenOrientation = ScreenOrientation.Unspecified)]
    public class FragmentView : BaseView<FragmentViewModel>
        , DrawerLayout.IDrawerListener
    {
        #region Properties

        private DrawerLayout DrawerLayout { get; set; }
        private DrawerArrowDrawable Indicator { get; set; }

        #endregion

        private MvxSubscriptionToken _viewChangeRequestToken;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.view_fragment);
            // Created in OnCreate so that SetToolbar reuses one indicator and OnDrawerSlide can
            // drive it.
            Indicator = new DrawerArrowDrawable(this) { Color = (int)Color.White };

            DrawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
            DrawerLayout.SetScrimColor(ContextCompat.GetColor(this, Resource.Color.md_white_1000_40));
            // The activity itself listens to drawer events; only the slide callback does any work.
            DrawerLayout.AddDrawerListener(this);
        }

        /// <summary>
        /// Must run after OnCreate because it installs the shared Indicator. The title is hidden
        /// and the home button shows the indicator.
        /// </summary>
        public void SetToolbar(Toolbar toolbar)
        {
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayShowTitleEnabled(false);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeAsUpIndicator(Indicator);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                if (DrawerLayout.IsDrawerOpen((int)GravityFlags.Start))
                {
                    DrawerLayout.CloseDrawer((int)GravityFlags.Start);
                }
                else
                {
                    DrawerLayout.OpenDrawer((int)GravityFlags.Start);
                }
            }
            // Returns false even when the home press toggled the drawer.
            return false;
        }

        public void OnDrawerClosed(View drawerView)
        {
            
        }

        public void OnDrawerOpened(View drawerView)
        {
            
        }

        public void OnDrawerStateChanged(int newState)
        {

        }

        public void OnDrawerSlide(View drawerView, float slideOffset)
        {
            // slideOffset runs from 0 (closed) to 1 (open), which turns the icon from hamburger to
            // arrow in step with the drawer.
            Indicator.Progress = slideOffset;
        }

        private void OnViewChangeRequest(WalkViewChangeRequestMessage m)
        {
            if (DrawerLayout.IsDrawerOpen((int)GravityFlags.Start))
            {
                DrawerLayout.CloseDrawer((int)GravityFlags.Start);
            }
        }

        public override void OnBackPressed()
        {
            if (ViewModel.IsWalkClosed)
            {
#pragma warning disable CS0618 // Typ oder Element ist veraltet
                // EXIT goes through the messenger, so this activity's own OnViewChangeRequest also
                // receives it while subscribed.
                Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new WalkViewChangeRequestMessage(this, Enumeration.Types.WalkFragmentViews.EXIT));
#pragma warning restore CS0618 // Typ oder Element ist veraltet
            }
            else
            {
                if (DrawerLayout.IsDrawerOpen((int)GravityFlags.Start))
                {
                    DrawerLayout.CloseDrawer((int)GravityFlags.Start);
                }
                else
                {
                    DrawerLayout.OpenDrawer((int)GravityFlags.Start);
                }
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
#pragma warning disable CS0618 // Typ oder Element ist veraltet
            // The subscription lasts only from OnResume to OnPause. Holding the token keeps it
            // alive, and disposing the token in OnPause ends it.
            _viewChangeRequestToken = Mvx.IoCProvider.Resolve<IMvxMessenger>().Subscribe<WalkViewChangeRequestMessage>(OnViewChangeRequest);
#pragma warning restore CS0618 // Typ oder Element ist veraltet
        }

        protected override void OnPause()
        {
            base.OnPause();
            _viewChangeRequestToken?.Dispose();
            _viewChangeRequestToken = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                DrawerLayout?.Dispose();
                DrawerLayout = null;

                Indicator?.Dispose();
                Indicator = null;
            }
            base.Dispose(disposing);
        }
    }
}
