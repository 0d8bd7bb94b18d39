/*
 * Backs the preference screen and reacts when a setting key changes. When the offline download
 * mode key changes, it reads the mode back, sets both background update jobs to need unmetered or
 * any network, and schedules them again. Any other key is ignored. It also exposes the app version
 * and navigation to the offline manager.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.Settings;
using DranoRio.Enumeration;
using DranoRio.Enumeration.Attributes;
using DranoRio.Enumeration.Extensions;
using DranoRio.Framework.Messages;
using DranoRio.Models.Entities.UI;
using DranoRio.ViewModels.Offline;
using MvvmCross.Commands;
using Shiny;
using Shiny.Jobs;

namespace DranoRio.ViewModels.Preferences.Fragments
{
    public class PreferenceViewModel : BaseViewModel
    {
        protected ISettings SettingsService { get; private set; }

        public PreferenceViewModel(ISettings settings )
        {
            SettingsService = settings;
        }

        public void PreferenceChanged(string key)
        {
            if(key == Enums.Preference.OFFLINE_DOWNLOAD_MODE.GetAttribute<SettingAttribute>().StorageKey)
            {
                // The task is not awaited, so PreferenceChanged returns before the jobs are
                // rescheduled.
                Task.Run(async () => {
                    // The stored mode is parsed as an integer; the fallback is WLAN, as in Startup.
                    Enums.OfflineDownloadMode downloadMode = (Enums.OfflineDownloadMode)int.Parse(CrossSettings.Current.Get(Enums.Preference.OFFLINE_DOWNLOAD_MODE.GetAttribute<SettingAttribute>().StorageKey, ((int)Enums.OfflineDownloadMode.WLAN).ToString()));
                    var updateWalksJob = await ShinyHost.Resolve<IJobManager>().GetJob("UpdateOfflineWalks");
                    var updateBrandingsJob = await ShinyHost.Resolve<IJobManager>().GetJob("UpdateOfflineBrandings");
                    // WLAN maps to Unmetered and every other mode maps to Any. Both jobs get the
                    // same value before each is scheduled again.
                    updateBrandingsJob.RequiredInternetAccess = updateWalksJob.RequiredInternetAccess = downloadMode == Enums.OfflineDownloadMode.WLAN ? InternetAccess.Unmetered : InternetAccess.Any;
                    await ShinyHost.Resolve<IJobManager>().Schedule(updateWalksJob);
                    await ShinyHost.Resolve<IJobManager>().Schedule(updateBrandingsJob);
                });
            }
        }

        public string AppVersion => Xamarin.Essentials.AppInfo.VersionString;

        /// <summary>
        /// A new command instance is created each time this property is read.
        /// </summary>
        public ICommand ShowOfflineManagerCommand => new MvxAsyncCommand(async () => await NavigationService.Navigate<OfflineManagerViewModel>());

    }
}
