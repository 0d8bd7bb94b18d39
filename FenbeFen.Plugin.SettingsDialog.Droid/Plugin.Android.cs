/*
 * Registers one shared settings-dialog service with the MvvmCross container and implements it for
 * Android. Show finds the current top activity, builds an alert on the UI thread and keeps it in
 * Alert, so Dismiss and the Cancel button can close it later. The positive button runs an optional
 * callback and then OpenSettings. OpenSettings maps the requested enum value to an Android
 * settings intent and starts it from the top activity. When no top activity is available, Show and
 * OpenSettings return without doing anything.
 */
using System;
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Provider;
using DranoRio.Utils.Extensions;
using MvvmCross;
using MvvmCross.IoC;
using MvvmCross.Plugin;
using MvvmCross.Platforms.Android;
using FenbeFen.Plugin.SettingsDialog.Enums;

namespace FenbeFen.Plugin.SettingsDialog.Droid
{
    [MvxPlugin]
    public class Plugin : IMvxPlugin
    {
        public void Load()
        {
            // A singleton registration means every caller shares one instance, so Alert only ever
            // refers to the most recently shown dialog.
            Mvx.IoCProvider.RegisterSingleton<ISettingsDialog>(() => new SettingsDialog());
        }
    }

    public class SettingsDialog : ISettingsDialog
    {
        /// <summary>
        /// Replaced on each Show call, so an earlier dialog is no longer reachable through this
        /// property.
        /// </summary>
        public AlertDialog Alert { get; private set; }

        public void Show(string title, string message, SettingActionUrls action = SettingActionUrls.App, System.Action settingsAction = null)
        {
            var topActivity = Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>().Activity;

            if (topActivity == null) return;

            // Show may be called off the UI thread, so the dialog is built and displayed on it.
            topActivity.RunOnUiThread(() =>
            {
                var builder = new AlertDialog.Builder(topActivity);
                builder.SetCancelable(true);
                builder.SetTitle(title);
                builder.SetMessage(message);

                builder.SetPositiveButton("OpenSettings".Localize(), (o, e) =>
                {
                    // The callback runs before the settings screen is launched.
                    settingsAction?.Invoke();
                    OpenSettings(action);
                });

                builder.SetNegativeButton("Cancel".Localize(), (o, e) =>
                {
                    Alert.Dismiss();
                });

                Alert = builder.Create();
                Alert.Show();
            });
        }

        public void Dismiss()
        {
            // Posting to the main looper makes the check and the dismissal run on the UI thread,
            // whichever thread called this method.
            using (var h = new Handler(Looper.MainLooper))
            {
                h.Post(() =>
                {
                    // Does nothing if no dialog was ever shown or if it has already been closed.
                    if (Alert == null || !Alert.IsShowing) return;

                    Alert.Dismiss();
                });
            }
        }

        public void OpenSettings(SettingActionUrls action = SettingActionUrls.App)
        {
            var context = Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>().Activity;

            if (context == null) return;

            var intent = new Intent();

            switch (action)
            {
                case SettingActionUrls.App:
                    intent.SetAction(Settings.ActionApplicationDetailsSettings); //"android.settings.APPLICATION_DETAILS_SETTINGS"
                    // Only this case adds data: a "package:" URI built from this app's package
                    // name, which points the screen at this app's own detail page.
                    intent.SetData(Android.Net.Uri.Parse(string.Format("package:{0}", Android.App.Application.Context.PackageName)));
                    break;

                case SettingActionUrls.Location:
                    intent.SetAction(Settings.ActionLocationSourceSettings); //"android.settings.LOCATION_SOURCE_SETTINGS"
                    break;

                case SettingActionUrls.Networks:
                    intent.SetAction(Settings.ActionWirelessSettings); //"android.settings.WIRELESS_SETTINGS"
                    break;

                case SettingActionUrls.Privacy:
                    intent.SetAction(Settings.ActionPrivacySettings); //"android.settings.PRIVACY_SETTINGS"
                    break;

                default:
                    // Any enum value not handled above opens the top-level settings screen.
                    intent.SetAction(Settings.ActionSettings); //"android.settings.SETTINGS"
                    break;
            }

            // These flags launch settings in a new task that is kept out of the activity history
            // and the recents list.
            intent.AddFlags(ActivityFlags.NewTask);
            intent.AddFlags(ActivityFlags.NoHistory);
            intent.AddFlags(ActivityFlags.ExcludeFromRecents);
            intent.AddCategory(Intent.CategoryDefault);

            context.StartActivity(intent);
        }
    }
}
