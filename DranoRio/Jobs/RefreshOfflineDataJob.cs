/*
 * Run first reads the download-mode preference and stops for NEVER. It then picks walks or
 * brandings through StorageParameter.Of and updates each flagged item in turn, awaiting one update
 * before starting the next. Every update goes through TryUpdate, so one failure is logged and the
 * loop moves on; only cancellation ends the run early. The items chosen are those for which
 * IsUpdateAvailable or IsBrandingUpdateAvailable holds, the same tests FlagOfflineUpdatesJob uses
 * to skip items.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Acr.Settings;
using DranoRio.Enumeration.Attributes;
using DranoRio.Enumeration.Extensions;
using DranoRio.Services.Interfaces.Offline;
using MvvmCross.Logging;
using Shiny.Jobs;

namespace DranoRio.Jobs
{
    /// <summary>
    /// Downloads again the stored walks or brandings (the "storage" parameter) that carry an
    /// update flag. Nothing is downloaded while the download mode is NEVER.
    /// </summary>
    public class RefreshOfflineDataJob : IJob
    {
        protected IOfflineService OfflineService { get; }
        protected IOfflineStorageService OfflineStorageService { get; }
        protected IOfflineAvaibilityService OfflineAvaibilityService { get; }
        protected IOfflineResolverService OfflineResolverService { get; }
        protected ISettings SettingsService { get; }
        protected IMvxLog LogService { get; }

        public RefreshOfflineDataJob(IOfflineService offlineService, IOfflineStorageService offlineStorageService,
            IOfflineAvaibilityService offlineAvaibilityService, IOfflineResolverService offlineResolverService,
            ISettings settingsService, IMvxLog logService)
        {
            OfflineService = offlineService;
            OfflineStorageService = offlineStorageService;
            OfflineAvaibilityService = offlineAvaibilityService;
            OfflineResolverService = offlineResolverService;
            SettingsService = settingsService;
            LogService = logService;
        }

        /// <summary>
        /// A failed item keeps its flag and is tried again on the next run.
        /// </summary>
        public async Task Run(JobInfo jobInfo, CancellationToken cancelToken)
        {
            // Same key and default as Startup's schedule.
            var mode = (Enums.OfflineDownloadMode)int.Parse(SettingsService.Get<string>(
                Enums.Preference.OFFLINE_DOWNLOAD_MODE.GetAttribute<SettingAttribute>().StorageKey,
                ((int)Enums.OfflineDownloadMode.WLAN).ToString()));

            // The mode is stored as the enum's number in string form. Only NEVER stops the run;
            // every other mode, the WLAN default included, continues, since this method checks no
            // connection type.
            if (mode == Enums.OfflineDownloadMode.NEVER)
            {
                return;
            }

            if (StorageParameter.Of(jobInfo) == Enums.Storage.WALKS)
            {
                foreach (var item in await OfflineService.LoadAll())
                {
                    if (item.IsUpdateAvailable)
                    {
                        // Each flagged entry is updated for its own uid and locale, the same pair
                        // the flag job checked; null is passed as UpdateAsync's third argument.
                        await TryUpdate(() => OfflineStorageService.UpdateAsync(item.WalkUid, item.Translation.Locale, null, cancelToken), $"walk {item.WalkUid}:{item.Translation.Locale}");
                    }
                }
            }
            else
            {
                // Brandings come from the folders on disk, so only brandings already stored can be
                // refreshed here, and a missing root means nothing runs.
                foreach (var id in StorageParameter.StoredBrandings(OfflineResolverService))
                {
                    if (OfflineAvaibilityService.IsBrandingUpdateAvailable(id))
                    {
                        await TryUpdate(() => OfflineStorageService.UpdateBrandingAsync(id, cancelToken), $"branding {id}");
                    }
                }
            }
        }

        /// <summary>
        /// Wraps one update so that a failure is logged with the item's label and swallowed, which
        /// lets the loop continue; OperationCanceledException escapes the filter and ends Run.
        /// </summary>
        private async Task TryUpdate(Func<Task> update, string item)
        {
            try
            {
                await update();
            }
            catch (Exception ex) when (!(ex is OperationCanceledException))
            {
                LogService.ErrorException($"Refresh of {item} failed", ex);
            }
        }
    }
}
