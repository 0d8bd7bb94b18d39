using Google.Android.Material.Snackbar;
using MvvmCross;

namespace FenbeFen.Plugin.Notifications.Droid.Events
{
    /// <summary>
    /// Registered on a Snackbar so its dismissal reaches the notification service resolved from the
    /// MvvmCross container.
    /// </summary>
    public class Callback : Snackbar.Callback
    {
        // method which is called after dismissing the notification.
        public override void OnDismissed(Snackbar snackbar, int e)
        {
            // call dismiss method.
            Mvx.IoCProvider.Resolve<INotificationService>().Dismiss(new Notification(snackbar));
        }
    }
}
