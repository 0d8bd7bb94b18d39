/*
 * Keeps track of the app's active branding by saving it in settings under one key and falling back
 * to a built-in default profile when nothing is saved. Store runs one change at a time through a
 * shared semaphore. It brings the downloaded assets in line through Refresh, then saves the
 * branding, reports its profile id as analytics dimension 1 and publishes a change message. The
 * other methods call the remote API. They fetch one branding, preferring an offline copy, list all
 * brandings with the default put first, and ask whether a branding has an update since it was last
 * fetched.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

using Acr.Settings;
using Acr.UserDialogs;

using FenbeFen.Plugin.Matomo;
using FenbeFen.Plugin.Notifications;

using DranoRio.Framework.Messages;
using DranoRio.Models.Entities.Account;
using DranoRio.Models.Interfaces;
using DranoRio.Services.Interfaces;
using DranoRio.Services.Interfaces.Offline;
using DranoRio.Services.Interfaces.Remote;
using DranoRio.Utils.Exceptions.HttpRequest;
using DranoRio.Utils.Exceptions.Network;

using MvvmCross.Logging;
using MvvmCross.Plugin.Messenger;

using Xamarin.Essentials;

using static System.TimeZoneInfo;

namespace DranoRio.Services.Implementations.Remote
{
    public class BrandingService : BaseService, IBrandingService
    {
        /// <summary>
        /// Settings key for the serialized active branding; HasStoredBranding checks only whether
        /// this key exists.
        /// </summary>
        private const string STORE_KEY = "__branding";
        /// <summary>
        /// Static, so every instance shares it and only one Store runs at a time, which keeps asset
        /// downloads, removals and the settings write from interleaving.
        /// </summary>
        private static readonly SemaphoreSlim StoreLock = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Shared fallback with profile id 0, returned by Default and by Current when nothing is
        /// stored, and placed first by GetBrandings.
        /// </summary>
        private static readonly Branding _default = new Branding(new Profile(0, "DradeNex (Standard)"), true);

        protected IMatomo AnalyticsService { get; }

        protected IDownloadService DownloadService { get; }

        protected ISettings SettingsService { get; }

        public IUserDialogs UserDialogService { get; }

        public IMvxMessenger Messenger { get; }

        protected IOfflineService OfflineService { get; }

        protected IOfflineAvaibilityService OfflineAvaibilityService { get; }


        public BrandingService(
            IDownloadService downloadService,
            ISettings settingsService,
            IMatomo analyticsService,
            IUserDialogs userDialogService,
            IMvxMessenger messenger,
            INotificationService notificationService,
            IMvxLog logService,
            IOfflineService offlineService,
            IOfflineAvaibilityService offlineAvaibilityService)
            : base(notificationService, logService)
        {
            DownloadService = downloadService;
            SettingsService = settingsService;
            UserDialogService = userDialogService;
            AnalyticsService = analyticsService;
            Messenger = messenger;
            OfflineService = offlineService;
            OfflineAvaibilityService = offlineAvaibilityService;
        }


        public bool HasStoredBranding => SettingsService.Contains(STORE_KEY);

        public Branding Default => _default;

        /// <summary>
        /// The null fallback means a key holding no value yields null rather than Default, and
        /// Refresh handles a null current.
        /// </summary>
        public Branding Current => HasStoredBranding ? SettingsService.Get<Branding>(STORE_KEY, null) : Default;

        public Task<bool> StoreDefault()
        {
            return Store(Default);
        }

        public async Task<bool> Store(Branding branding)
        {
            // The wait happens before the try, so the finally block only releases a slot this call
            // actually took.
            await StoreLock.WaitAsync();

            try
            {
                // Only a non-default branding needs its assets downloaded, so it is refused
                // without internet access before anything changes; the default can be stored
                // offline.
                if (!branding.IsDefault && Connectivity.NetworkAccess != NetworkAccess.Internet)
                {
                    throw new NetworkException();
                }

                // Refresh is skipped only when both the new and the current branding are default,
                // because then there are no assets to add or remove.
                if (!branding.IsDefault || !Current.IsDefault)
                {
                    // On a failed download nothing is saved, reported or published, and the caller
                    // gets false.
                    if (!await Refresh(branding, Current))
                    {
                        return false;
                    }
                }

                // Saving comes before publishing, so subscribers that read Current on
                // BrandingChangedMessage already see the new branding.
                SettingsService.Set(STORE_KEY, branding);
                AnalyticsService.UpdateDimension(1, branding.Profile.Uid.ToString());
                Messenger.Publish(new BrandingChangedMessage(this, branding));

                return true;
            }
            finally
            {
                StoreLock.Release();
            }
        }

        private async Task<bool> Refresh(Branding update, Branding current)
        {
            var fileDownloadSuccessful = true;

            // Stamped on the update object before any download, so the stamp stays even when
            // Refresh then fails; IsUpdateAvailable later sends it as lastFetchedAt.
            update.LastFetchedAt = ConvertTimeFromUtc(DateTime.UtcNow, FindSystemTimeZoneById("Europe/Berlin"));

            // Switching to the default deletes every asset of the previous branding, and the
            // method still returns true.
            if (update.IsDefault)
            {
                if (current != null)
                {
                    await DownloadService.RemoveAll(current.RemoteAssets);
                }
            }
            else
            {
                // Coming from no branding or the default leaves nothing to clean up, so only the
                // new assets are fetched.
                if (current == null || current.IsDefault)
                {
                    fileDownloadSuccessful = await DownloadService.DownloadFilesAsync(update.RemoteAssets);
                }
                else
                {
                    // New assets are fetched first and old ones are removed only after success, so
                    // a failed download keeps the old assets. Example: current has x and y, update
                    // has y and z; y and z are downloaded, then only x is removed.
                    fileDownloadSuccessful = await DownloadService.DownloadFilesAsync(update.RemoteAssets);
                    if (fileDownloadSuccessful)
                    {
                        foreach (IAsset asset in current.RemoteAssets)
                        {
                            if (!update.RemoteAssets.Contains(asset))
                            {
                                await DownloadService.Remove(asset);
                            }
                        }
                    }
                }
            }

            return fileDownloadSuccessful;
        }

        public async Task<bool> IsUpdateAvailable(Branding branding, CancellationToken cancelToken = default(CancellationToken))
        {
            // The sortable pattern with the invariant culture gives yyyy-MM-ddTHH:mm:ss, so the
            // query does not depend on the device culture.
            var result = await FetchAsync<Models.Entities.System.Update>(
                new HttpRequestMessage(HttpMethod.Get, $"brandings/{branding.Profile.Uid}/update?lastFetchedAt={branding.LastFetchedAt.ToString(System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat.SortableDateTimePattern)}"),
                (response, headers) => response.ToObject<Models.Entities.System.Update>(),
                TimeSpan.Zero,
                cancelToken
            );

            if (!result.IsSuccess)
            {
                // Conflict or NotFound means the branding can no longer be used, so this throws
                // for the caller to react; any other failure counts as no update.
                if (result.StatusCode == HttpStatusCode.Conflict || result.StatusCode == HttpStatusCode.NotFound)
                {
                    throw new HttpConflictException(message: "The requested branding is not found or not active");
                }

                return false;
            }

            return result.Result.IsAvailable;
        }

        public async Task<Branding> GetBrandingByProfile(int id, bool forceRemote = false, CancellationToken cancelToken = default(CancellationToken))
        {
            // A stored offline copy wins unless forceRemote is set, so no request is made in that
            // case.
            if (!forceRemote && OfflineAvaibilityService.IsBrandingStored(id))
            {
                return await OfflineService.LoadBrandingAsync(id);
            }

            var result = await FetchAsync<Branding>(
                new HttpRequestMessage(HttpMethod.Get, $"brandings/{id}"),
                (response, headers) => response.ToObject<Branding>(),
                cancelToken: cancelToken
            );

            if (!result.IsSuccess)
            {
                // Only Conflict throws here; NotFound and other failures return null, unlike in
                // IsUpdateAvailable.
                if (result.StatusCode == HttpStatusCode.Conflict)
                {
                    throw new HttpConflictException(message: "The requested branding is not found or not active");
                }

                return null;
            }

            return result.Result;
        }

        public async Task<List<Branding>> GetBrandings(bool includeDefault = true, CancellationToken cancelToken = default(CancellationToken))
        {
            var result = await FetchAsync<List<Branding>>(
                new HttpRequestMessage(HttpMethod.Get, "brandings"),
                (response, headers) => response.ToObject<List<Branding>>(),
                cancelToken: cancelToken
            );

            // Result is read without checking IsSuccess; a null list is returned as it is, without
            // the default.
            var list = result.Result;
            if (includeDefault && list != null)
            {
                // The default is put at index 0, so it always comes first in a non-null list.
                list.Insert(0, Default);
            }

            return list;
        }
    }
}
