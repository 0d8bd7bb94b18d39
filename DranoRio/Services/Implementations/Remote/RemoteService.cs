/*
 * Fetches walks, stations, translations and update status from the remote API and posts feedback,
 * report and support messages, using stored copies from the offline services where a walk language
 * is on the device. Branding-aware requests carry an X-Branding header taken from a given conflict
 * branding or the current branding profile, and a 409 reply naming another branding is turned into
 * an HttpConflictException. Walks are marked as favourites from the favourites list before they
 * are returned, and each request's cache key is extended with its branding id.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using FenbeFen.Plugin.Notifications;
using DranoRio.Enumeration.Enums;
using DranoRio.Framework.Api.Interfaces;
using DranoRio.Framework.Navigation.Results;
using DranoRio.Models.Entities.Account;
using DranoRio.Models.Entities.Stations;
using DranoRio.Models.Entities.System;
using DranoRio.Models.Entities.System.List;
using DranoRio.Models.Entities.Walks;
using Translation = DranoRio.Models.Entities.Walks.Translation;
using DranoRio.Services.Interfaces;
using DranoRio.Services.Interfaces.Offline;
using DranoRio.Services.Interfaces.Remote;
using DranoRio.Utils.Exceptions.HttpRequest;
using MvvmCross.Logging;
using Newtonsoft.Json.Linq;

namespace DranoRio.Services.Implementations.Remote
{
    public class RemoteService : BaseService, IRemoteService
    {
        /// <summary>
        /// Two-letter code of the current UI culture, e.g. "en", used wherever no locale is passed.
        /// </summary>
        protected string DeviceLocale => CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;

        protected IBrandingService BrandingService { get; }
        protected IListStorageService ListStorageService { get; }
        protected IOfflineService OfflineService { get; }
        protected IOfflineAvaibilityService OfflineAvaibilityService { get; }

        public RemoteService(INotificationService notificationService, IMvxLog logService,
            IBrandingService brandingService, IListStorageService listStorageService, IOfflineService offlineService,
            IOfflineAvaibilityService offlineAvaibilityService) : base(notificationService, logService)
        {
            OfflineService = offlineService;

            BrandingService = brandingService;
            ListStorageService = listStorageService;
            OfflineAvaibilityService = offlineAvaibilityService;
        }

        public async Task<List<Station>> GetWalkStations(int id, string locale, CancellationToken cancellationToken = default)
        {
            // A stored copy takes precedence for stations; the remote call only runs when the walk
            // language folder does not exist.
            if (OfflineAvaibilityService.IsStored(id, locale))
            {
                return await OfflineService.LoadWalkStationsAsync(id, locale);
            }

            var request = new HttpRequestMessage(HttpMethod.Get, $"walks/{id}/stations/{locale}");
            var result = await FetchAsync(request,
                (response, headers) => response.ToObject<List<Station>>(), null, cancellationToken);

            return result.Result;
        }

        public async Task<Station> GetStationByID(int id, int? conflictBrandingId = null, CancellationToken cancellationToken = default)
        {
            // Station lookup always asks for the device language, as no locale parameter is taken.
            var request = BuildBrandingRequestMessage(HttpMethod.Get, $"stations/{id}?lang={DeviceLocale}", conflictBrandingId);
            var actionResult = await FetchAsync(request, (response, headers) => response.ToObject<Station>(), null,
                cancellationToken);

            return BrandingActionResultConflict(actionResult);
        }

        public async Task<List<Walk>> GetLinkedWalksFromStation(int id, string locale, int? conflictBrandingId = null, CancellationToken cancellationToken = default)
        {
            var request = BuildBrandingRequestMessage(HttpMethod.Get, $"stations/{id}/walks?lang={locale}", conflictBrandingId);
            var actionResult = await FetchAsync(request,
                (response, headers) => response.ToObject<List<Walk>>(), null, cancellationToken);

            return BrandingActionResultConflict(actionResult);
        }

        public async Task<Walk> GetWalkByID(int id, string locale = null, bool includeStations = false, int? conflictBrandingId = null,
            bool forceRemote = false, bool skipBranding = false, bool isStrictLanguage = false, CancellationToken cancellationToken = default)
        {
            Walk walk = null;

            // load from storage if needed
            if (!forceRemote && OfflineAvaibilityService.IsStored(id, locale ?? DeviceLocale))
            {
                // Offline loads still check branding: without a conflict id the current branding
                // profile uid is passed, so a stored walk whose author has another active branding
                // throws HttpConflictException.
                walk = await OfflineService.LoadWalkAsync(id, locale ?? DeviceLocale, includeStations,
                    conflictBrandingId ?? BrandingService.Current.Profile.Uid);
            }
            else
            {
                // Example: id 12, locale "de" and includeStations give
                // walks/12?lang=de&include=stations.
                var includeRelationship = includeStations ? $"&include=stations" : "";
                var endpoint = $"walks/{id}?lang={(locale ?? DeviceLocale)}{includeRelationship}";
                // skipBranding sends the request without an X-Branding header, so it also uses the
                // unbranded cache key.
                var request = skipBranding ? 
                    new HttpRequestMessage(HttpMethod.Get, endpoint) : 
                    BuildBrandingRequestMessage(HttpMethod.Get, endpoint, conflictBrandingId);
                if (isStrictLanguage)
                {
                    // The strict translation header only applies on the remote path; a stored copy
                    // is loaded by its folder regardless of this flag.
                    request.Headers.Add("X-Translation-Strict", "1");
                }
                var actionResult = await FetchAsync(request,
                    (response, headers) => response.ToObject<Walk>(), null, cancellationToken);
                walk = BrandingActionResultConflict(actionResult);
            }

            // check favourite statue if active
            if (walk != null)
            {
                // The favourite flag is set on the walk whether it came from storage or the
                // network, by looking its uid up in the favourites list.
                return await Task.Run(async () =>
                {
                    walk.IsFavourite = await ListStorageService.Contains(StorageList.FAVOURITES, walk.Uid);
                    return walk;
                });
            }

            return null;
        }

        public async Task<Translation> GetWalkLocalization(int id, string locale, CancellationToken cancellationToken = default)
        {
            if (OfflineAvaibilityService.IsStored(id, locale))
            {
                return await OfflineService.LoadWalkTranslationAsync(id, locale);
            }

            var request = new HttpRequestMessage(HttpMethod.Get, $"walks/{id}/translations/{locale}");
            var result = await FetchAsync(request,
                (response, headers) => response.ToObject<Translation>(), null, cancellationToken);

            return result.Result;
        }

        public async Task<PageResult<Walk>> GetWalks(Dictionary<string, object> query, CancellationToken cancellationToken = default)
        {
            var request = BuildBrandingRequestMessage(HttpMethod.Get, "walks?" + EncodeDictionaryToQuery(query));
            var response = await FetchAsync(request, (body, headers) =>
                {
                    headers.TryGetValues("Link", out var links);
                    headers.TryGetValues("X-Total-Count", out var totalCounts);

                    var walks = body.ToObject<List<Walk>>();
                    var cursor = Cursor.FromLinkHeader(links?.FirstOrDefault());
                    // An absent or non-numeric X-Total-Count header leaves the total null instead
                    // of failing the page; the cursor is built from the first Link header value,
                    // or from null when there is none.
                    int? total = int.TryParse(totalCounts?.FirstOrDefault(), out var parsedTotal) ? parsedTotal : (int?)null;

                    return new PageResult<Walk>(walks, cursor, total);
                }, null, cancellationToken);

            // A failed request has no page, so its failure is raised for the caller's error handling.
            if (!response.IsSuccess)
            {
                throw response.Exception;
            }

            var pageResult = response.Result;
            return await Task.Run(async () =>
            {
                // The favourites list is read once and matched against every walk on the page.
                var favourites = await ListStorageService.Read(StorageList.FAVOURITES);

                pageResult.Items.ForEach(x => x.IsFavourite = favourites.Contains(x.Uid));
                return pageResult;
            });

        }

        public async Task<bool> IsWalkUpdateAvailable(int id, string lang, DateTime lastFetchedAt, CancellationToken cancelToken)
        {
            // lastFetchedAt is sent in the invariant sortable pattern, year-month-day T
            // hour:minute:second, without a time zone.
            var requestMessage = new HttpRequestMessage(HttpMethod.Get,
                $"walks/{id}/update?lang={lang}&lastFetchedAt={lastFetchedAt.ToString(CultureInfo.InvariantCulture.DateTimeFormat.SortableDateTimePattern)}");

            // cache only for a small amount of time
            var response = await FetchAsync(requestMessage, (body, headers) => body.ToObject<Update>(),
                TimeSpan.FromMinutes(1), cancelToken);

            if (!response.IsSuccess)
            {
                // A 404 means the walk or language is gone and is raised as HttpNotFoundException;
                // any other failure is reported as no update available.
                if (response.StatusCode == HttpStatusCode.NotFound)
                {
                    throw new HttpNotFoundException("The requested walk or language does not exist anymore");
                }

                return false;
            }
            else
            {
                return response.Result.IsAvailable;
            }
        }

        public async Task<bool> Feedback(int walkId, string locale, Dictionary<string, string> content)
        {
            // The content dictionary is form-encoded as the POST body, and the bool Result of
            // SendAsync is returned as is; Report and Support follow the same pattern.
            var request = new HttpRequestMessage(HttpMethod.Post, $"email/feedback/{walkId}/{locale}")
            {
                Content = new FormUrlEncodedContent(content)
            };
            return (await SendAsync<bool>(request))
                .Result;
        }

        public async Task<bool> Report(int walkId, Dictionary<string, string> content)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, $"email/report/{walkId}")
            {
                Content = new FormUrlEncodedContent(content)
            };
            return (await SendAsync<bool>(request)).Result;
        }

        public async Task<bool> Support(Dictionary<string, string> content)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, $"email/support")
            {
                Content = new FormUrlEncodedContent(content)
            };
            return (await SendAsync<bool>(request)).Result;
        }

        /// <summary>
        /// Keeps cache entries apart per branding: a positive numeric X-Branding header, e.g. 7,
        /// turns the base key into "{base key}:7".
        /// </summary>
        protected override string GenerateCacheKey(HttpRequestMessage request)
        {
            request.Headers.TryGetValues("X-Branding", out var brandingDirtyList);
            var brandingDirty = int.TryParse(brandingDirtyList?.FirstOrDefault(), out var brandingParsed)
                ? (int?) brandingParsed
                : null;

            var result = base.GenerateCacheKey(request);
            // Comparing the nullable with > 0 is false for null, so a missing, non-numeric or
            // non-positive header leaves the base key unchanged.
            return brandingDirty > 0 ? $"{result}:{brandingDirty}" : result;
        }

        private HttpRequestMessage BuildBrandingRequestMessage(HttpMethod method, string action, int? conflictBrandingId = null)
        {
            var request = new HttpRequestMessage(method, action);
            // A given conflict branding id overrides the current branding profile; an id of zero
            // or below adds no header, e.g. current uid 0 with no conflict id sends an unbranded
            // request.
            var brandingId = conflictBrandingId ?? BrandingService.Current.Profile.Uid;
            if (brandingId > 0)
            {
                request.Headers.Add("X-Branding", brandingId.ToString());
            }
            return request;
        }

        private T BrandingActionResultConflict<T>(HttpActionResult<T> actionResult)
        {
            // Only a 409 whose error response carries a numeric "branding" value is converted,
            // with that value as the branding the resource belongs to; any other status returns
            // the result unchanged.
            if (actionResult.StatusCode == HttpStatusCode.Conflict &&
                int.TryParse(actionResult.Exception.FindResponseValue("branding"), out int requestedConflictBranding))
            {
                throw new HttpConflictException(requestedConflictBranding, "The requested resource is located in another branding");
            }
            return actionResult.Result;
        }
    }
}
