/*
 * Runs the app's launch screen. The activity opens for custom-scheme links and verified https
 * links, and passes the link's data string to the view model's LaunchCommand on first creation and
 * on every later intent. The view model drives the splash through two bound interactions: a start
 * request shows the splash and hides the main layout, and a done request reveals the main layout
 * with an animation or simply swaps the two views. The bindings are applied in OnCreate before
 * LaunchCommand runs, so both handlers are attached when the command raises them.
 */
using Android.Animation;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Content;
using AndroidX.DrawerLayout.Widget;
using DranoRio.Droid.Views.Controls;
using DranoRio.Framework.Interactions;
using DranoRio.Utils.Extensions;
using DranoRio.ViewModels.Main;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Logging;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.ViewModels;
using System;

namespace DranoRio.Droid.Views.Main
{
    /// <summary>
    /// SingleInstance keeps one instance of this activity, so a link opened while it exists comes
    /// through OnNewIntent and no new activity is created. The second filter is an auto-verified
    /// https app link limited to a path prefix.
    /// </summary>
    [MvxActivityPresentation]
    [Activity(Label = "DradeNex",
              Theme = "@style/Theme.DradeNex.Launcher.Main",
              ClearTaskOnLaunch = true,
              LaunchMode = LaunchMode.SingleInstance,
              ScreenOrientation = ScreenOrientation.Portrait,
              WindowSoftInputMode = SoftInput.AdjustPan)]
    [IntentFilter(new[] { Intent.ActionView },
        DataScheme = "dradenex",
        Categories = new[] {
            Intent.CategoryDefault,
            Intent.CategoryBrowsable
        })]
    [IntentFilter(new[] { Intent.ActionView },
                  Categories = new[] {
                       Intent.CategoryBrowsable,
                       Intent.CategoryDefault},
                  DataScheme = "https",
                  DataHost = "www.city-tours.example",
                  DataPathPrefix = "/app/open",
                  AutoVerify = true)]
    public class StartView : BaseView<StartViewModel>
    {
        #region Properties

        private SplashView SplashView { get; set; }
        private AppCompatEditText Searchbar { get; set; }

        private View MainLayout { get; set; }

        #endregion

        #region Binding

        private IMvxInteraction<bool> _launchStartInteraction;

        // Bound one-way from the view model. The setter unsubscribes the previous interaction
        // before subscribing the new one, so a rebinding never leaves OnLaunchStart attached twice
        // or attached to an old object.
        public IMvxInteraction<bool> LaunchStartInteraction
        {
            get => _launchStartInteraction;
            set
            {
                if (_launchStartInteraction != null)
                    _launchStartInteraction.Requested -= OnLaunchStart;

                _launchStartInteraction = value;
                _launchStartInteraction.Requested += OnLaunchStart;
            }
        }

        private IMvxInteraction<LaunchInteraction> _launchDoneInteraction;

        // Same pattern as LaunchStartInteraction: the old interaction is detached before
        // OnLaunchDone is attached to the new one.
        public IMvxInteraction<LaunchInteraction> LaunchDoneInteraction
        {
            get => _launchDoneInteraction;
            set
            {
                if (_launchDoneInteraction != null)
                    _launchDoneInteraction.Requested -= OnLaunchDone;

                _launchDoneInteraction = value;
                _launchDoneInteraction.Requested += OnLaunchDone;
            }
        }

        #endregion

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.view_start);
            Searchbar = FindViewById<AppCompatEditText>(Resource.Id.view_search);
            SplashView = FindViewById<SplashView>(Resource.Id.launcher);
            MainLayout = FindViewById<View>(Resource.Id.main_layout);

            var set = this.CreateBindingSet<StartView, StartViewModel>();

            set.Bind(this)
                .For(v => v.LaunchStartInteraction)
                .To(vm => vm.LaunchStartInteraction)
                .OneWay();

            set.Bind(this)
                .For(v => v.LaunchDoneInteraction)
                .To(vm => vm.LaunchDoneInteraction)
                .OneWay();

            set.Apply();

            // A null bundle means a fresh start; after recreation from saved state the launch is
            // not repeated. DataString holds the link URI for a deep-link start.
            if (savedInstanceState == null)
                ViewModel.LaunchCommand.Execute(Intent.DataString);
        }

        protected override void OnStart()
        {
            base.OnStart();

            // Cleared on every start, so returning to the activity always shows an empty search
            // field.
            Searchbar.Text = string.Empty;
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            // Because of SingleInstance, a link opened while the activity exists lands here, and
            // its data string runs the launch flow again.
            ViewModel.LaunchCommand.Execute(intent.DataString);
        }

        #region Interactions

        // The main layout is made Invisible rather than Gone, so it keeps its measured size and
        // position for the later reveal.
        private void OnLaunchStart(object sender, MvvmCross.Base.MvxValueEventArgs<bool> eventArgs)
        {
            if (SplashView != null)
                SplashView.Visibility = ViewStates.Visible;

            if (MainLayout != null)
                MainLayout.Visibility = ViewStates.Invisible;
        }

        // Acts only while the splash is visible. Any exception during the transition falls back to
        // DisableLauncher and is logged, so a failed animation still ends with the main layout
        // shown.
        private void OnLaunchDone(object sender, MvvmCross.Base.MvxValueEventArgs<LaunchInteraction> eventArgs)
        {
            try
            {
                if (SplashView.IsVisible)
                {
                    if (eventArgs.Value.IsAnimationEnabled)
                    {
                        if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop) //Circular reveal animation is only available since Android 5.0
                        {
                            // The posted action holds the layout only weakly and checks that its
                            // Java peer is still valid. The activity may be disposed before the
                            // message queue runs the action.
                            var weakMainLayout = new WeakReference<View>(MainLayout);
                            MainLayout.Post(() =>
                            {
                                var hasMain = weakMainLayout.TryGetTarget(out var main);
                                if ((hasMain) && (main != null) && (main.PeerReference.IsValid))
                                {
                                    main.BringToFront();
                                    main.Visibility = ViewStates.Visible;

                                    // Example: a layout at X=0, Y=0 sized 1080×1920 reveals from
                                    // the centre (540, 960) and grows from radius 0 to 1920 over
                                    // 750 ms. The splash is not hidden here; the main layout is
                                    // brought in front of it.
                                    var animator = ViewAnimationUtils.CreateCircularReveal(main, (int)(main.GetX() + main.Width) / 2, (int)(main.GetY() + main.Height) / 2, 0, (float)Math.Max(main.Width, main.Height));
                                    animator.SetInterpolator(new AccelerateDecelerateInterpolator());
                                    animator.SetDuration(750);
                                    animator.Start();
                                }
                            });
                        }
                        else
                        {
                            var weakMainLayout = new WeakReference<View>(MainLayout);
                            var weakSplash = new WeakReference<SplashView>(SplashView);
                            // Without circular reveal, the main layout is made visible behind the
                            // splash. The splash is then brought to the front and its Splash
                            // routine runs.
                            SplashView.Post(() =>
                            {
                                var hasLauncher = weakSplash.TryGetTarget(out var launcher);
                                var hasMain = weakMainLayout.TryGetTarget(out var main);
                                if ((hasLauncher) && (launcher != null) && (launcher.PeerReference.IsValid))
                                {
                                    main.Visibility = ViewStates.Visible;
                                }

                                if ((hasLauncher) && (launcher != null) && (launcher.PeerReference.IsValid))
                                {
                                    launcher.BringToFront();
                                    launcher.Splash();
                                }
                            });
                        }
                    }
                    else
                    {
                        // Animation disabled: the splash and the main layout are swapped at once.
                        DisableLauncher();
                    }
                }
            }
            catch (Exception e)
            {
                DisableLauncher();
                Mvx.IoCProvider.Resolve<IMvxLog>().ErrorException("Unable to splash", e);
            }
        }

        // Takes the splash out of layout entirely (Gone) and shows the main layout. Each view is
        // null-checked because Dispose clears them.
        private void DisableLauncher()
        {
            if (SplashView != null)
                SplashView.Visibility = ViewStates.Gone;

            if (MainLayout != null)
                MainLayout.Visibility = ViewStates.Visible;
        }

        #endregion

        // Releases the managed wrappers of the views looked up in OnCreate and clears the
        // properties, which the null checks in the handlers rely on.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                SplashView?.Dispose();
                SplashView = null;

                Searchbar?.Dispose();
                Searchbar = null;

                MainLayout?.Dispose();
                MainLayout = null;
            }
            base.Dispose(disposing);
        }

    }
}
