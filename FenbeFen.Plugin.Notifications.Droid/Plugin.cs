/*
 * MvvmCross plugin that registers a factory-built NotificationService as the INotificationService
 * singleton.
 */
using MvvmCross;
using MvvmCross.Plugin;

namespace FenbeFen.Plugin.Notifications.Droid
{
    [MvxPlugin]
    public class Plugin : IMvxPlugin
    {
        public void Load()
        {
            Mvx.IoCProvider.RegisterSingleton<INotificationService>(() => new NotificationService());
        }
    }
}
