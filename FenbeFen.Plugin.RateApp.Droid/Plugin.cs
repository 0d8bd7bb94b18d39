/*
 * Opens this app's store listing so the user can rate it, through a RateAppTask that the plugin
 * registers with the MvvmCross container. Show first tries the market: link and falls back to the
 * Play Store web page when no activity handles it.
 */
using Android.App;
using Android.Content;
using Android.Net;
using MvvmCross;
using MvvmCross.Plugin;
using MvvmCross.Platforms.Android;

namespace FenbeFen.Plugin.RateApp.Droid
{
    [MvxPlugin]
    public class Plugin : IMvxPlugin
    {
        public void Load()
        {
            // The factory yields one shared RateAppTask for every resolver of IRateAppTask.
            Mvx.IoCProvider.RegisterSingleton<IRateAppTask>(() => new RateAppTask() );
        }
    }

    public class RateAppTask : MvxAndroidTask, IRateAppTask
    {
        public void Show()
        {
            string package_name = Application.Context.PackageName;

            // With no top activity there is nothing to start from, so Show returns silently.
            var activity = Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>().Activity;

            if ( activity == null )
                return;

            try
            {
                var uri = Uri.Parse( "market://details?id=" + package_name );
                var intent = new Intent( Intent.ActionView, uri );
                intent.AddFlags( ActivityFlags.NewTask );
                intent.AddFlags( ActivityFlags.NoHistory );
                intent.AddFlags( ActivityFlags.ExcludeFromRecents );
                intent.AddCategory( Intent.CategoryDefault );

                // If no installed app handles market: links, this throws ActivityNotFoundException
                // and the web fallback runs.
                activity.StartActivity( intent );
            }
            catch(ActivityNotFoundException)
            {
                var intent = new Intent( Intent.ActionView, Uri.Parse( "http://play.google.com/store/apps/details?id=" + package_name ) );
                intent.AddFlags( ActivityFlags.NewTask );
                intent.AddFlags( ActivityFlags.NoHistory );
                intent.AddFlags( ActivityFlags.ExcludeFromRecents );
                intent.AddCategory( Intent.CategoryDefault );

                // An exception from this second attempt is not caught here.
                activity.StartActivity(intent);
            }
        }
    }
}
