/*
 * Keeps offline copies of walks and their author brandings on disk. It fetches the current remote
 * entity, downloads its assets and writes its entity file into folders named with a random prefix,
 * and only after everything has succeeded does it swap those temporary folders in place of the
 * stored ones. StoreAsync, UpdateAsync and UpdateBrandingAsync all follow this
 * download-then-finalize order. The removal methods delete walk folders and drop a branding folder
 * once no other stored walk uses that author. The public methods that write to disk take the
 * single static StorageLock, with UpdateAsync taking it through StoreAsync, so only one store or
 * removal runs at a time across all instances.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DranoRio.Enumeration;
using DranoRio.Models.Entities.Account;
using DranoRio.Models.Entities.Stations;
using DranoRio.Models.Entities.System;
using DranoRio.Models.Entities.Walks;
using DranoRio.Models.Interfaces;
using DranoRio.Services.Interfaces;
using DranoRio.Services.Interfaces.Offline;
using DranoRio.Services.Interfaces.Remote;
using DranoRio.Utils.Exceptions.HttpRequest;
using DranoRio.Utils.Exceptions.Offline;
using DranoRio.Utils.Extensions;
using MvvmCross.Logging;

namespace DranoRio.Services.Implementations.Offline
{
    public class OfflineStorageService : IOfflineStorageService
    {
        protected IMvxLog LogService { get; }
        protected IDownloadService DownloadService { get; }
        protected IFileStorageService FileStorageService { get; }
        protected IRemoteService DradeNexService { get; }
        protected IBrandingService BrandingService { get; }
        protected IOfflineResolverService OfflineResolverService { get; }
        protected IOfflineAvaibilityService OfflineAvaibilityService { get; }
        protected IOfflineService OfflineService { get; }

        /// <summary>
        /// Static with a count of one, so it is shared by all instances and is not re-entrant. A
        /// method holding it must use InternalRemovAsync, RemoveTmpFiles or the finalize helpers,
        /// not the public locked methods, or it would wait on itself forever.
        /// </summary>
        private static readonly SemaphoreSlim StorageLock = new SemaphoreSlim(1, 1);

        public OfflineStorageService(IDownloadService downloadService,
            IFileStorageService fileStorageService,
            IMvxLog logService,
            IRemoteService dradeNexService,
            IBrandingService brandingService,
            IOfflineAvaibilityService offlineAvaibilityService,
            IOfflineResolverService offlineResolverService,
            IOfflineService offlineService)
        {
            LogService = logService;
            DownloadService = downloadService;
            FileStorageService = fileStorageService;
            DradeNexService = dradeNexService;
            BrandingService = brandingService;
            OfflineResolverService = offlineResolverService;
            OfflineAvaibilityService = offlineAvaibilityService;
            OfflineService = offlineService;
        }

        /// <inheritdoc />
        public async Task<long> CalculateSizeAsync()
        {
            var dirInfo = new DirectoryInfo(OfflineResolverService.RootPath(Enums.Storage.WALKS, true));
            if (!dirInfo.Exists)
            {
                // When nothing has been stored yet the size is reported as zero, because
                // EnumerateFiles would throw on a missing directory.
                return 0;
            }

            // Sums the byte length of every file below the walks root on a thread-pool thread. Any
            // temporary prefix folders present at that moment are counted too.
            return await Task.Run(() => dirInfo.EnumerateFiles("*", SearchOption.AllDirectories).Sum(file => file.Length));
        }

        /// <inheritdoc />
        public async Task<long> CalculateSizeAsync(int id, string lang)
        {
            // The same sum, limited to the folder of one walk in one locale.
            var dirInfo = new DirectoryInfo(OfflineResolverService.LocalPath(Enums.Storage.WALKS, id, lang, true));
            if (!dirInfo.Exists)
            {
                return 0;
            }

            return await Task.Run(() => dirInfo.EnumerateFiles("*", SearchOption.AllDirectories).Sum(file => file.Length));
        }

        /// <inheritdoc />
        public async Task StoreAsync(int id, string lang, IProgress<float> progress = null, CancellationToken cancellationToken = default)
        {
            // Taken before the try, so the finally only releases a lock this call actually holds.
            await StorageLock.WaitAsync();

            // A random name used to build the temporary folders. For example, prefix abc12345.xyz
            // gives walk folder abc12345.xyz_de next to the stored de folder, and branding folder
            // abc12345.xyz_42 beside branding 42. Because the prefix is unique per call, cleanup
            // matches exactly this run's folders.
            var tmpPrefix = Path.GetRandomFileName();
            // Declared outside the try so the catch can still wait on whatever downloads were
            // started before a failure.
            var tasks = new List<Task<bool>>();

            try
            {
                // forceRemote and isStrictLanguage make the stored copy the current server version
                // in exactly the requested language.
                var walk = await DradeNexService.GetWalkByID(id, lang, includeStations: true, forceRemote: true, isStrictLanguage: true);
                if (walk == null)
                {
                    // A missing walk becomes an exception here. Like every other failure in this
                    // block, it is caught below and rethrown wrapped in OfflineStoreException.
                    throw new ArgumentNullException();
                }

                // Holds the latest fraction per storage kind. The walk entry exists from the
                // start, but the branding entry only appears on its first report. Until then the
                // average is the walk alone; afterwards, for example, walk 0.5 and branding 1.0
                // give 0.75.
                var overallProgress = new ConcurrentDictionary<Enums.Storage, float> {[Enums.Storage.WALKS] = 0f};

                //Store walk
                tasks.Add(StoreItemAsync(walk, Enums.Storage.WALKS,
                    OfflineResolverService.LocalFilePath(Enums.Storage.WALKS, walk.Uid, $"{tmpPrefix}_{walk.Translation.Locale}", true),
                    OfflineResolverService.LocalPath(Enums.Storage.WALKS,
                        walk.Uid,
                        walk.Translation.Locale),
                    OfflineResolverService.LocalPath(Enums.Storage.WALKS,
                        walk.Uid,
                        $"{tmpPrefix}_{walk.Translation.Locale}"),
                    new Progress<float>(percent =>
                    {
                        overallProgress.AddOrUpdate(Enums.Storage.WALKS, percent, (key, oldValue) => percent);

                        progress?.Report(overallProgress
                                             .Sum(pair => pair.Value) / overallProgress.Count);
                    }),
                    cancellationToken));

                //Store brand (if needed)
                if (walk.Author.HasActiveBranding && !await IsLatestBrandingStored(walk.Author.Uid))
                {
                    // Branding is downloaded only when the author has an active one and the stored
                    // copy is missing or outdated. Otherwise the walk keeps using the branding
                    // folder already on disk.
                    var branding = await BrandingService.GetBrandingByProfile(walk.Author.Uid, forceRemote: true);
                    tasks.Add(StoreItemAsync(branding, Enums.Storage.BRANDINGS,
                        OfflineResolverService.LocalFilePath(Enums.Storage.BRANDINGS,
                            $"{tmpPrefix}_{branding.Profile.Uid}", null, true),
                        OfflineResolverService.LocalPath(Enums.Storage.BRANDINGS,
                            branding.Profile.Uid),
                        OfflineResolverService.LocalPath(Enums.Storage.BRANDINGS,
                            $"{tmpPrefix}_{branding.Profile.Uid}"),
                        new Progress<float>(percent =>
                        {
                            overallProgress.AddOrUpdate(Enums.Storage.BRANDINGS, percent, (key, oldValue) => percent);

                            progress?.Report(overallProgress
                                                 .Sum(pair => pair.Value) / overallProgress.Count);
                        }),
                        cancellationToken));
                }

                // WhenAll rethrows if a task threw. A task that only returned false is detected by
                // the check below.
                await Task.WhenAll(tasks);

                // The temporary folders are removed here and again in the catch that receives this
                // exception. The second pass finds nothing to delete, since every delete checks
                // for existence first.
                if (tasks.Where(t => !t.Result).Count() > 0)
                {
                    RemoveTmpFiles(id, lang, tmpPrefix);
                    throw new InvalidOperationException("At least one download task failed");
                }

                // Reached only when the walk and any branding were fully written, so the stored
                // version is replaced only by a complete download.
                await FinalizeStoreAsync(id, lang, tmpPrefix);
            }
            catch (Exception ex)
            {
                // Tasks already started are waited for, whatever their outcome, and then the
                // temporary files are removed on every failure path, so only final folders remain
                // after an exception.
                await Task.WhenAll(tasks).ContinueWith(_ => { });
                RemoveTmpFiles(id, lang, tmpPrefix);
                LogService.ErrorException($"Unable to store offline version for {id}:{lang}", ex);
                // Callers only ever see OfflineStoreException, with the original failure,
                // including HTTP errors from the remote lookup, kept as its inner exception.
                throw new OfflineStoreException(id, lang, $"Unable to store offline version for {id}:{lang} - check inner exception for more information", ex);
            }
            finally
            {
                StorageLock.Release();
            }
        }

        /// <inheritdoc />
        public async Task<bool> UpdateAsync(int id, string lang, IProgress<float> progress = null,
            CancellationToken cancellationToken = default)
        {
            try
            {
                // When this already reports an update, the remote comparison below is skipped and
                // the walk is stored again directly. A walk that is not stored at all also passes
                // the next check, since IsLatestWalkStored returns false for it.
                if (!OfflineAvaibilityService.IsUpdateAvailable(id, lang))
                {
                    //Check if stored walk uptodate
                    if (await IsLatestWalkStored(id, lang))
                    {
                        // False tells the caller that no update was performed and nothing on disk
                        // changed.
                        return false;
                    }

                    //We found an update for current walk and walk isnt already flagged
                    //Flag Item for update
                    FileStorageService.CreateFlag(OfflineResolverService.LocalPath(Enums.Storage.WALKS, id, lang, true), "update");
                }

                //We have already a flag, so an previous run fail. continue with store
                await StoreAsync(id, lang, progress, cancellationToken);
                // True means a new version was downloaded and swapped in. A failed store leaves
                // this method as OfflineStoreException instead of returning.
                return true;
            }
            catch (HttpNotFoundException ex)
            {
                // Only a not-found thrown by the update check lands here, because StoreAsync wraps
                // its own errors in OfflineStoreException. The walk is then reported as not
                // updated.
                LogService.ErrorException($"Walk {id}:{lang} not available anymore", ex);
                return false;
            }
        }

        /// <inheritdoc />
        public async Task<bool> UpdateBrandingAsync(int id, CancellationToken cancellationToken = default)
        {
            // Shares the lock with StoreAsync, so a branding refresh cannot move folders while a
            // walk store is finalizing.
            await StorageLock.WaitAsync();

            try
            {
                //Generate tmp prefix
                var tmpPrefix = Path.GetRandomFileName();

                //Resolve branding
                var branding = await BrandingService.GetBrandingByProfile(id, forceRemote: true);

                //Store branding
                if (!await StoreItemAsync(branding, Enums.Storage.BRANDINGS,
                    OfflineResolverService.LocalFilePath(Enums.Storage.BRANDINGS,
                        $"{tmpPrefix}_{branding.Profile.Uid}", null, true),
                    OfflineResolverService.LocalPath(Enums.Storage.BRANDINGS,
                        branding.Profile.Uid),
                    OfflineResolverService.LocalPath(Enums.Storage.BRANDINGS,
                        $"{tmpPrefix}_{branding.Profile.Uid}"),
                    cancellationToken: cancellationToken))
                {
                    // A failed download leaves the stored branding untouched; only this run's
                    // prefixed folder is removed.
                    RemoveTmpFiles(branding.Profile.Uid, tmpPrefix);
                    return false;
                }

                //Finalize stored item
                FinalizeBrandingStore(branding.Profile.Uid, tmpPrefix);

                return true;
            }
            catch (HttpConflictException ex)
            {
                // A conflict from the branding lookup is treated as the branding being gone. Its
                // update flag is removed so it is not retried, and the method falls through to
                // return false.
                LogService.ErrorException("Branding not available anymore", ex);

                //Remove flag
                FileStorageService.RemoveFlag(OfflineResolverService.LocalPath(Enums.Storage.BRANDINGS, id, null, true), "update");
            }
            finally
            {
                StorageLock.Release();
            }

            // Reached only through the conflict path. Any other exception leaves the method after
            // the lock is released.
            return false;
        }

        /// <inheritdoc />
        public async Task RemoveAllAsync()
        {
            await StorageLock.WaitAsync();
            try
            {
                var basePath = OfflineResolverService.RootPath(Enums.Storage.WALKS, true);
                var brandingPath = OfflineResolverService.RootPath(Enums.Storage.BRANDINGS, true);

                if (Directory.Exists(basePath))
                {
                    // A recursive delete of every stored walk, including any temporary prefix
                    // folders.
                    Directory.Delete(basePath, true);
                }
                if (Directory.Exists(brandingPath))
                {
                    Directory.Delete(brandingPath, true);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown. A failure part way through can leave some
                // folders behind while the call still completes normally.
                LogService.ErrorException("Remove all encounterd an error", ex);
            }
            finally
            {
                StorageLock.Release();
            }
        }

        /// <inheritdoc />
        public async Task RemoveAsync(int id, string lang)
        {
            await StorageLock.WaitAsync();

            try
            {
                // The unlocked helper does the work, so the lock is taken only once.
                await InternalRemovAsync(id, lang);
            }
            catch (Exception ex)
            {
                // As in RemoveAllAsync, failures are logged and swallowed.
                LogService.ErrorException("Remove Offline-Item encounterd an error", ex);
            }
            finally
            {
                StorageLock.Release();
            }
        }

        /// <summary>
        /// Deletes one stored walk locale and, when no other stored walk needs it, its author's
        /// branding. It takes no lock, so callers must already hold StorageLock. keepBrandingUid
        /// names a branding that must survive even if no other stored walk uses it.
        /// </summary>
        protected async Task InternalRemovAsync(int id, string lang, int? keepBrandingUid = null)
        {
            // The author is read from the stored walk below, so a walk that is not stored ends the
            // method before any branding check.
            if (!OfflineAvaibilityService.IsStored(id, lang))
            {
                return;
            }

            //Remove Brand
            var author = await OfflineService.LoadWalkAuthorAsync(id, lang);
            // The branding folder is deleted only if no other stored walk, in any locale, still
            // has this author. The skip pair keeps the walk being removed from counting as its own
            // user, and a store passes the uid of the branding that the walk it stores still uses.
            if (author.Uid != keepBrandingUid &&
                    Directory.Exists(OfflineResolverService.LocalPath(Enums.Storage.BRANDINGS, author.Uid, null, true)) &&
                    author.HasActiveBranding &&
                    OfflineAvaibilityService.IsBrandingStored(author.Uid) &&
                    !await IsStoredBrandingInUse(author.Uid, new KeyValuePair<int, string>(id, lang)))
            {
                Directory.Delete(OfflineResolverService.LocalPath(Enums.Storage.BRANDINGS, author.Uid, null, true), true);
            }
            //Remove walk
            if (Directory.Exists(OfflineResolverService.LocalPath(Enums.Storage.WALKS, id, lang, true)))
            {
                // Recursive, so every downloaded asset under the locale folder is deleted with it.
                Directory.Delete(OfflineResolverService.LocalPath(Enums.Storage.WALKS, id, lang, true), true);
            }
            //Delete parent folder if no sub folder are there
            if (Directory.Exists(OfflineResolverService.LocalPath(Enums.Storage.WALKS, id, null, true))
                && Directory.GetDirectories(OfflineResolverService.LocalPath(Enums.Storage.WALKS,
                        id, null, true)).Length == 0)
            {
                // A non-recursive delete of the now empty id folder. For example, removing walk 12
                // in de while 12 in en is still stored keeps folder 12, because en remains a
                // subfolder.
                Directory.Delete(OfflineResolverService.LocalPath(Enums.Storage.WALKS, id, null, true));
            }
        }

        /// <summary>
        /// Clears what a failed StoreAsync left behind: the walk's prefixed locale folder and every
        /// branding folder whose name starts with this run's prefix.
        /// </summary>
        protected void RemoveTmpFiles(int id,
            string lang,
            string tmpPrefix)
        {
            //Remove walk
            var walkPath = OfflineResolverService.LocalPath(Enums.Storage.WALKS, id, $"{tmpPrefix}_{lang}", true);
            if (Directory.Exists(walkPath))
            {
                Directory.Delete(walkPath, true);
            }

            //Remove brands
            var brandingsPath = OfflineResolverService.RootPath(Enums.Storage.BRANDINGS, true);
            if (Directory.Exists(brandingsPath))
            {
                foreach (var branding in Directory.GetDirectories(brandingsPath))
                {
                    // Matching on the prefix covers the branding folder without knowing its uid.
                    // Because the prefix is random, it only matches folders created by this run.
                    if (new DirectoryInfo(branding).Name.StartsWith($"{tmpPrefix}_"))
                    {
                        Directory.Delete(branding, true);
                    }
                }
            }
        }

        /// <summary>
        /// The branding-only counterpart used by UpdateBrandingAsync, where id is the profile uid
        /// and the exact temporary folder name is known.
        /// </summary>
        protected void RemoveTmpFiles(int id,
            string tmpPrefix)
        {
            //Remove brand
            var brandingPath = OfflineResolverService.LocalPath(Enums.Storage.BRANDINGS, $"{tmpPrefix}_{id}", null, true);
            if (Directory.Exists(brandingPath))
            {
                Directory.Delete(brandingPath, true);
            }
        }

        /// <summary>
        /// Method to store an item to an storage
        /// </summary>
        protected async Task<bool> StoreItemAsync<T>(T item, Enums.Storage storage, string absoluteFilePath,
            string localPath, string localTmpPath, IProgress<float> progress = null, CancellationToken cancellationToken = default) where T : IOfflineItem
        {
            //Prepare assets for storage
            var assets = PrepareAssets(item, localPath, localTmpPath);
            //Start storage download task
            var downloadTask = DownloadService.DownloadFilesAsync(assets, progress, cancellationToken);

            //Start store of entity file task
            var storeFileTask = FileStorageService.SaveEntityAsync(absoluteFilePath, item);

            // PrepareAssets runs first because it writes the final LocalPath into the item's own
            // assets. The entity saved here therefore already points where the files will be after
            // finalizing, while the downloads go to the temporary copies.
            await Task.WhenAll(downloadTask, storeFileTask);

            // True only if both the asset download and the entity file write returned true. An
            // exception from either propagates through WhenAll.
            return downloadTask.Result && storeFileTask.Result;
        }

        /// <summary>
        /// Method to finalize store process
        /// </summary>
        protected async Task FinalizeStoreAsync(int id, string lang, string tmpPrefix)
        {
            //Load stored walk
            var absoluteTmpPath = OfflineResolverService.LocalPath(Enums.Storage.WALKS, id, $"{tmpPrefix}_{lang}", true);
            var absoluteLocalPath = OfflineResolverService.LocalPath(Enums.Storage.WALKS, id, lang, true);
            // Loaded from the temporary folder via tmpPrefix, because the new version's author
            // decides which branding must survive the removal. The removal must run before the
            // move, since Directory.Move throws when the target folder already exists.
            var walk = await OfflineService.LoadWalkAsync(id, lang, true, null, tmpPrefix);

            //Remove origin files/folders, keeping the branding that the new walk uses
            await InternalRemovAsync(id, lang, walk.Author.HasActiveBranding ? walk.Author.Uid : (int?)null);

            //Move temporary files to origin storage
            Directory.Move(absoluteTmpPath, absoluteLocalPath);

            // No temporary branding is downloaded while the stored one is up to date.
            if (walk.Author.HasActiveBranding && Directory.Exists(OfflineResolverService.LocalPath(Enums.Storage.BRANDINGS, $"{tmpPrefix}_{walk.Author.Uid}", null, true)))
            {
                // Moves the freshly downloaded branding into place, replacing the older stored
                // one.
                FinalizeBrandingStore(walk.Author.Uid, tmpPrefix);
            }
        }

        /// <summary>
        /// Method to finalize store process
        /// </summary>
        protected void FinalizeBrandingStore(int id, string tmpPrefix)
        {
            var absoluteTmpPath = OfflineResolverService.LocalPath(Enums.Storage.BRANDINGS, $"{tmpPrefix}_{id}", null, true);
            var absoluteLocalPath = OfflineResolverService.LocalPath(Enums.Storage.BRANDINGS, id, null, true);
            // The old folder is deleted first because Directory.Move throws when the destination
            // exists. Between the delete and the move no branding is on disk, which relies on the
            // caller holding StorageLock.
            if (OfflineAvaibilityService.IsBrandingStored(id))
            {
                Directory.Delete(absoluteLocalPath, true);
            }
            //Move temporary files to origin storage
            Directory.Move(absoluteTmpPath, absoluteLocalPath);
        }

        /// <summary>
        /// Method to check if the stored content is up to date
        /// </summary>
        /// <returns>true if the stored content is up to date</returns>
        public async Task<bool> IsLatestBrandingStored(int uid, CancellationToken cancelToken = default)
        {
            // A branding that is not stored counts as outdated, which makes StoreAsync download
            // it.
            if (!OfflineAvaibilityService.IsBrandingStored(uid)) return false;

            var branding = await OfflineService.LoadBrandingAsync(uid);

            // BrandingService compares the stored copy with the server; true is returned when it
            // reports no update.
            return !await BrandingService.IsUpdateAvailable(branding, cancelToken);
        }

        /// <summary>
        /// Method to check if the stored content is up to date
        /// </summary>
        /// <returns>true if the stored content is up to date</returns>
        public async Task<bool> IsLatestWalkStored(int id, string lang, CancellationToken cancelToken = default)
        {
            // A walk that is not stored counts as outdated.
            if (!OfflineAvaibilityService.IsStored(id, lang)) return false;

            //Convert Utc to german time
            var utcNow = DateTime.UtcNow;
            // The difference between Berlin wall-clock time and UTC at this moment, for example
            // one or two hours depending on daylight saving time. FindSystemTimeZoneById throws if
            // the platform does not know this ID.
            var berlinOffset = TimeZoneInfo.ConvertTimeFromUtc(utcNow, TimeZoneInfo.FindSystemTimeZoneById("Europe/Berlin")) - utcNow;

            // The entity file's last write time is shifted by that offset before the remote check.
            // For example, a file written at 10:00 UTC is sent as 11:00 while the offset is one
            // hour.
            var fileUpdateTime = File.GetLastWriteTimeUtc(OfflineResolverService.LocalFilePath(Enums.Storage.WALKS, id, lang, true)) + berlinOffset;

            return !await DradeNexService.IsWalkUpdateAvailable(id, lang, fileUpdateTime, cancelToken);
        }

        /// <summary>
        /// Scans every stored walk locale for one whose author has brandingUid, leaving out the
        /// pair in skip. The default skip pair never matches, since a folder name is never null.
        /// </summary>
        protected async Task<bool> IsStoredBrandingInUse(int brandingUid,
            KeyValuePair<int, string> skip = default)
        {
            if (Directory.Exists(OfflineResolverService.RootPath(Enums.Storage.WALKS, true)))
            {
                foreach (var walkPath in Directory.GetDirectories(OfflineResolverService.RootPath(Enums.Storage.WALKS, true)))
                {
                    //Try to parse filename to int as its uid
                    if (!int.TryParse(new DirectoryInfo(walkPath).Name, out int walkUid))
                    {
                        // Folders whose names are not integers cannot be walk uids and are
                        // ignored.
                        continue;
                    }

                    foreach (var storedLang in Directory.GetDirectories(OfflineResolverService.LocalPath(Enums.Storage.WALKS, walkUid, null, true)))
                    {
                        //Gather locale from path
                        var locale = new DirectoryInfo(storedLang).Name;
                        if (locale.Contains('_'))
                        {
                            // Names containing an underscore are temporary prefix folders, not
                            // stored locales.
                            continue;
                        }

                        if (skip.Key == walkUid && skip.Value == locale)
                        {
                            continue;
                        }

                        //Load walk
                        var author = await OfflineService.LoadWalkAuthorAsync(walkUid, locale);

                        // The first match ends the scan. Each check loads an author from disk, so
                        // the cost grows with the number of stored locales.
                        if (author.Uid == brandingUid)
                        {
                            //Branding found
                            return true;
                        }
                    }
                }
            }

            //No one found that contain this branding
            return false;
        }

        /// <summary>
        /// Dispatches to the typed overload; any other IOfflineItem type is rejected with
        /// ArgumentException.
        /// </summary>
        protected List<IAsset> PrepareAssets(IOfflineItem item, string localPath, string tmpPath)
        {
            if (item is Walk)
            {
                return PrepareAssets(item as Walk, localPath, tmpPath);
            }

            if (item is Branding)
            {
                return PrepareAssets(item as Branding, localPath, tmpPath);
            }

            throw new ArgumentException("Unrecognized type");
        }

        /// <summary>
        /// Collects the walk's preview plus, for each station, its audio when present and each
        /// image. Station files go under a station subfolder.
        /// </summary>
        protected List<IAsset> PrepareAssets(Walk walk, string localPath, string tmpPath)
        {
            //Preview image
            var assets = new List<IAsset> { PrepareAsset(walk.Translation.Preview, localPath, tmpPath) };

            foreach (Station station in walk.Navigation.Stations)
            {
                // Resolved against both roots, so the final and temporary layouts match and the
                // move in FinalizeStoreAsync keeps every relative path valid.
                var localStationPath = OfflineResolverService.LocalPath(localPath, station);
                var localTmpStationPath = OfflineResolverService.LocalPath(tmpPath, station);

                //Sound
                if (station.Translation.Media.Audio != null)
                {
                    assets.Add(PrepareAsset(station.Translation.Media.Audio, localStationPath, localTmpStationPath));
                }

                //Images
                station.Translation.Media.Images.ForEach(i
                    => assets.Add(PrepareAsset(i.File, localStationPath, localTmpStationPath)));
            }

            return assets;
        }

        /// <summary>
        /// Every remote asset of the branding goes directly into the branding folder, without
        /// subfolders.
        /// </summary>
        protected List<IAsset> PrepareAssets(Branding branding, string localPath, string tmpPath)
        {
            var assets = new List<IAsset>();

            //Assets
            branding.RemoteAssets.ForEach(i => assets.Add(PrepareAsset(i, localPath, tmpPath)));

            return assets;
        }

        /// <summary>
        /// Sets the final path on the item's own asset, then returns a clone pointing at the
        /// temporary path, which is the one downloaded. The item itself is changed by this call.
        /// </summary>
        protected IAsset PrepareAsset(IAsset asset, string localPath, string tmpPath)
        {
            asset.LocalPath = localPath;
            // The cast requires an Asset instance. Cloning keeps the final path on the entity's
            // asset when the temporary path is set on the copy.
            var tmpAsset = (asset as Asset).Clone<Asset>();
            tmpAsset.LocalPath = tmpPath;
            return tmpAsset;
        }
    }
}
