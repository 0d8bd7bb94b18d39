using System;
using Android.App;
using Android.Content;
using AndroidX.AppCompat.App;
using AndroidX.Preference;
using Acr.UserDialogs;
using FenbeFen.Plugin.Matomo;
using FenbeFen.Plugin.Matomo.Droid;
using FenbeFen.Plugin.Notifications;
using FenbeFen.Plugin.Notifications.Droid;
using FFImageLoading;
using MediaManager;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Microsoft.Extensions.DependencyInjection;
using MvvmCross;
using MvvmCross.Platforms.Android;
using MvvmCross.Platforms.Android.Views;
using Shiny;
using Xamarin.Essentials;
using Debug = System.Diagnostics.Debug;

namespace DranoRio.Droid
{
    [Application(
        Label = "DradeNex",
        Icon = "@mipmap/ic_launcher",
        Theme = "@style/Theme.DradeNex",
        ResizeableActivity = false
    )]
    public class BaseApplication : MvxAndroidApplication<Setup, App>
    {
        public BaseApplication(IntPtr handle, global::Android.Runtime.JniHandleOwnership ownerShip) :
            base(handle, ownerShip)
        {
        }

        public override void OnCreate()
        {
            base.OnCreate();

            PreferenceManager.SetDefaultValues(this, Resource.Xml.settings, false);

            // add regular imagevectors, not only avd images
            AppCompatDelegate.CompatVectorFromResourcesEnabled = true;

            // register UserDialog popup provider MvvmCross style
            UserDialogs.Init(() => Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>().Activity);

            CrossMediaManager.Current.Init(this);

            Platform.Init(this);

            AndroidShinyHost.Init(this, new Startup(),
                services =>
                {
                    services.AddSingleton<IMatomo, FenbeFen.Plugin.Matomo.Droid.Analytics>();
                    services.AddSingleton<INotificationService, NotificationService>();
                }
            );
            AppCenter.Start("YOUR_APPCENTER_APP_SECRET",
                typeof(Microsoft.AppCenter.Analytics.Analytics), typeof(Crashes));
        }

        public override void OnLowMemory()
        {
            try
            {
                Mvx.IoCProvider.Resolve<IMatomo>().Dispatch();
            }
            catch (Exception e)
            {
#if DEBUG
                Debug.WriteLine("error: dispatch matomo");
#endif
            }

            base.OnLowMemory();
        }

        public override void OnTrimMemory(TrimMemory level)
        {
            // Called when the operating system has determined that it is a good
            // time for a process to trim unneeded memory from its process.
            // This will happen for example when it goes in the background and
            // there is not enough memory to keep as many background processes
            // running as desired.
            try
            {
                if (level == TrimMemory.UiHidden || level == TrimMemory.Complete)
                {
                    Mvx.IoCProvider.Resolve<IMatomo>().Dispatch();
                }

                ImageService.Instance.InvalidateMemoryCache();
                GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced);
            }
            catch (Exception e)
            {
#if DEBUG
                Debug.WriteLine("error: dispatch matomo");
#endif
            }

            base.OnTrimMemory(level);
        }
    }
}
