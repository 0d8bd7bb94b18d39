/*
 * Run uses StorageParameter.Of to choose between walks and brandings, then goes through the stored
 * items of that kind. For each item not already flagged, it calls the storage service's
 * latest-version check through IsOutdated. A negative answer writes an "update" flag at the item's
 * local path. The flags are the only state the job leaves behind.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using DranoRio.Services.Interfaces;
using DranoRio.Services.Interfaces.Offline;
using MvvmCross.Logging;
using Shiny.Jobs;

namespace DranoRio.Jobs
{
    /// <summary>
    /// Asks the server whether the stored walks or brandings (the "storage" parameter) are still
    /// current and flags each outdated one with an update flag, which the offline screens show and
    /// the refresh job acts on.
    /// </summary>
    public class FlagOfflineUpdatesJob : IJob
    {
        protected IOfflineService OfflineService { get; }
        protected IOfflineStorageService OfflineStorageService { get; }
        protected IOfflineAvaibilityService OfflineAvaibilityService { get; }
        protected IOfflineResolverService OfflineResolverService { get; }
        protected IFileStorageService FileStorageService { get; }
        protected IMvxLog LogService { get; }

        public FlagOfflineUpdatesJob(IOfflineService offlineService, IOfflineStorageService offlineStorageService,
            IOfflineAvaibilityService offlineAvaibilityService, IOfflineResolverService offlineResolverService,
            IFileStorageService fileStorageService, IMvxLog logService)
        {
            OfflineService = offlineService;
            OfflineStorageService = offlineStorageService;
            OfflineAvaibilityService = offlineAvaibilityService;
            OfflineResolverService = offlineResolverService;
            FileStorageService = fileStorageService;
            LogService = logService;
        }

        /// <summary>
        /// Items already flagged are not asked about again; an item whose check fails is skipped.
        /// </summary>
        public async Task Run(JobInfo jobInfo, CancellationToken cancelToken)
        {
            if (StorageParameter.Of(jobInfo) == Enums.Storage.WALKS)
            {
                foreach (var item in await OfflineService.LoadAll())
                {
                    // Each entry is checked for its own locale, and its flag path is built from
                    // the same walk uid and locale pair.
                    var lang = item.Translation.Locale;

                    // The flag test comes first, so && skips the server call for an item that
                    // already carries a flag.
                    if (!item.IsUpdateAvailable && await IsOutdated(() => OfflineStorageService.IsLatestWalkStored(item.WalkUid, lang, cancelToken), $"walk {item.WalkUid}:{lang}"))
                    {
                        // The flag named "update" goes into the folder LocalPath resolves for this
                        // walk uid and locale.
                        FileStorageService.CreateFlag(OfflineResolverService.LocalPath(Enums.Storage.WALKS, item.WalkUid, lang, true), "update");
                    }
                }
            }
            else
            {
                // StoredBrandings reads folder names on disk, so only brandings already present in
                // storage are checked; a missing or empty root gives no iterations.
                foreach (var id in StorageParameter.StoredBrandings(OfflineResolverService))
                {
                    if (!OfflineAvaibilityService.IsBrandingUpdateAvailable(id) && await IsOutdated(() => OfflineStorageService.IsLatestBrandingStored(id, cancelToken), $"branding {id}"))
                    {
                        // Brandings have no locale here, so null is passed where the walk branch
                        // passes the locale.
                        FileStorageService.CreateFlag(OfflineResolverService.LocalPath(Enums.Storage.BRANDINGS, id, null, true), "update");
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when the check completes and reports "not latest". Any failure other
        /// than cancellation is logged and counted as current, so the item stays unflagged and is
        /// asked about again on a later run.
        /// </summary>
        private async Task<bool> IsOutdated(Func<Task<bool>> isLatest, string item)
        {
            try
            {
                return !await isLatest();
            }
            catch (Exception ex) when (!(ex is OperationCanceledException))
            {
                LogService.ErrorException($"Update check of {item} failed", ex);
                return false;
            }
        }
    }
}
