/*
 * Handles deferred deep links after install: reads the install referrer, looks it up on the remote
 * API and stores any branding the link carries. A settings flag records that the app has launched
 * before, so callers can check IsLocked and call Lock to make the match run only once.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;

using Acr.Settings;

using FenbeFen.Plugin.Notifications;
using FenbeFen.Plugin.Referrer;

using DranoRio.Framework.Navigation.Results;
using DranoRio.Models.Entities.System;
using DranoRio.Services.Interfaces;
using DranoRio.Services.Interfaces.Remote;

using MvvmCross.Logging;

namespace DranoRio.Services.Implementations.Remote
{
    public class DeferredInstallService : BaseService, IDeferredInstallService
    {
        private const string HAS_LAUNCHED_BEFORE_KEY = "__hasLaunchedBefore";

        protected IReferrer Referrer { get; private set; }

        protected ISettings Settings { get; private set; }

        protected IMetaService MetaService { get; private set; }

        protected IBrandingService BrandingService { get; private set; }


        /// <summary>
        /// Returns true for the base service's notification setting, so requests made here are
        /// meant to stay silent.
        /// </summary>
        protected override bool SuppressNotifications => true;

        /// <summary>
        /// Reads the flag that Lock sets; it turns true once Lock has run.
        /// </summary>
        public bool IsLocked => Settings.Get<bool>(HAS_LAUNCHED_BEFORE_KEY);


        public DeferredInstallService(IReferrer referrer, ISettings settings, IMetaService metaService, IBrandingService brandingService, INotificationService notificationService, IMvxLog logService)
            : base(notificationService, logService)
        {
            Referrer = referrer;
            Settings = settings;
            MetaService = metaService;
            BrandingService = brandingService;
        }

        public void Lock()
        {
            // Nothing clears this flag here, so once set it stays locked.
            Settings.Set<bool>(HAS_LAUNCHED_BEFORE_KEY, true);
        }

        public async Task<string> FindReferrer()
        {
            return await Referrer.Get();
        }

        public async Task<DeferredLink> MatchReferrer(string referrer)
        {
            // The referrer goes straight into the path, so an empty string requests deferred/
            // itself.
            var result = await FetchAsync<DeferredLink>(
                new HttpRequestMessage(HttpMethod.Get, $"deferred/{referrer}"),
                (response, headers) => response.ToObject<DeferredLink>()
            );

            if (!result.IsSuccess)
            {
                return null;
            }

            try
            {
                var deferredLink = result.Result;
                var metaResult = await MetaService.Extract(deferredLink.Meta);

                // The bool returned by Store is not used; if Store throws, for example
                // NetworkException while offline, the catch below logs it and returns null.
                if (metaResult.Type == Enums.PreviewType.BRANDING || metaResult.Parameters.HasBrandingConflict)
                {
                    await BrandingService.Store(metaResult.Parameters.Branding);
                }

                // A branding link is fully handled by storing it, so null is returned; any other
                // link, including one that only carried a conflicting branding, goes back to the
                // caller.
                return metaResult.Type == Enums.PreviewType.BRANDING ? null : deferredLink;
            }
            catch (Exception ex)
            {
                LogService.ErrorException("Deferred Install Exception: ", ex);
                return null;
            }
        }
    }
}
