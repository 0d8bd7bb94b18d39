/*
 * Toggles the KeepScreenOn window flag on the top activity that MvvmCross reports, either letting
 * the screen idle or holding it awake.
 */
using Android.App;
using Android.Views;
using MvvmCross;
using MvvmCross.Platforms.Android;

namespace FenbeFen.Plugin.IdleTimer.Droid
{
    public class IdleTimer : MvxAndroidTask, IIdleTimer
    {
        /// <summary>
        /// Resolved anew on each read, so a missing top activity makes both methods do nothing.
        /// </summary>
        public Activity CurrentActivity => Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>().Activity;

        public void Activate()
        {
            if (CurrentActivity != null)
            {
                CurrentActivity.Window.ClearFlags(WindowManagerFlags.KeepScreenOn);
            }
        }

        public void Disable()
        {
            if (CurrentActivity != null)
            {
                CurrentActivity.Window.AddFlags(WindowManagerFlags.KeepScreenOn);
            }
        }
    }
}
