// Stands in for MvvmCross's splash activity: on create it runs the setup once and then the app
// start, and finishes, as the first view takes its place.
using global::Android.App;
using global::Android.OS;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Views
{
    public abstract class MvxSplashScreenActivity<TMvxAndroidSetup, TApplication> : Activity
        where TMvxAndroidSetup : MvxAndroidSetup<TApplication>, new()
        where TApplication : class, IMvxApplication
    {
        /// <summary>
        /// Nothing is drawn here, so the splash layout (0: the theme only) is not inflated.
        /// </summary>
        protected MvxSplashScreenActivity(int resourceId = 0)
        {
            MvxAndroidSetupSingleton.RegisterSetupType<TMvxAndroidSetup>();
        }

        protected override async void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            var setup = MvxAndroidSetupSingleton.EnsureSingletonAvailable(Application.Context);
            setup.EnsureInitialized();
            var topActivity = (MvxAndroidCurrentTopActivity)Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>();
            topActivity.Activity = this;
            await setup.RunAppStartAsync();
            if (topActivity.Activity == this)
            {
                topActivity.Activity = null;
            }
            Finish();
        }
    }
}
