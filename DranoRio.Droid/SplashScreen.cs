/*
 * Launcher activity that shows the splash theme while MvvmCross runs Setup and starts App.
 * NoHistory keeps it off the back stack.
 */
using Android.App;
using Android.Content.PM;

using MvvmCross;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Logging;

namespace DranoRio.Droid
{
    [MvxActivityPresentation]
    [Activity(
        Theme = "@style/Theme.DradeNex.Splash",
        MainLauncher = true, 
        NoHistory = true,
        Label = "DradeNex",
        ScreenOrientation = ScreenOrientation.Portrait)]
    public class SplashScreen : MvxSplashScreenActivity<Setup, App>
    {
        public SplashScreen() : base(0)
        {
        }

        protected override void OnPause()
        {
            base.OnPause();
            // Passing zero for both animations removes the transition when the splash screen
            // leaves.
            OverridePendingTransition(0, 0);
        }
    }
}
