using System;
using System.Globalization;
using System.Threading.Tasks;
using DranoRio.Enumeration.Enums;
using DranoRio.Framework.Navigation.Parameters;
using DranoRio.Models.Entities.Account;
using DranoRio.Models.Interfaces;
using DranoRio.Services.Interfaces;
using DranoRio.Services.Interfaces.Remote;
using DranoRio.Utils.Exceptions.HttpRequest;
using DranoRio.Utils.Extensions;
using DranoRio.ViewModels.Branding.Preview;
using DranoRio.ViewModels.Search.Preview;
using MvvmCross.Navigation;

namespace DranoRio.Services.Implementations
{
    /// <summary>
    /// Builds the preview parameters behind a scanned or linked code and shows the matching
    /// preview. A resource of another branding is still previewed: it is loaded under that
    /// branding and marked as a conflict, which must be resolved before the walk starts.
    /// </summary>
    public class PreviewService : IPreviewService
    {
        protected IRemoteService RemoteService { get; }

        protected IBrandingService BrandingService { get; }

        protected IMvxNavigationService NavigationService { get; }

        public PreviewService(IRemoteService remoteService, IBrandingService brandingService, IMvxNavigationService navigationService)
        {
            RemoteService = remoteService;
            BrandingService = brandingService;
            NavigationService = navigationService;
        }

        /// <summary>
        /// Null means no walk is to be started: the preview was closed, the branding conflict was
        /// declined, or the preview was of a branding.
        /// </summary>
        public async Task<WalkStartParameters> ShowPreview(PreviewType type, PreviewParameters parameters)
        {
            if (type == PreviewType.BRANDING)
            {
                await NavigationService.Navigate<BrandingPreviewViewModel, BrandingPreviewParameters, bool>(new BrandingPreviewParameters(parameters.Branding));
                return null;
            }

            if (parameters.HasBrandingConflict)
            {
                if (!await ResolveBrandingConflict(parameters.Branding, (IMapLocation)parameters.Walk ?? parameters.Station))
                {
                    return null;
                }

                parameters.HasBrandingConflict = false;
            }

            switch (type)
            {
                case PreviewType.WALK:
                    return await NavigationService.Navigate<WalkPreviewViewModel, PreviewParameters, WalkStartParameters>(parameters);
                case PreviewType.STATION:
                    return await NavigationService.Navigate<StationPreviewViewModel, PreviewParameters, WalkStartParameters>(parameters);
                case PreviewType.WALK_SELECTOR:
                    return await NavigationService.Navigate<WalkListPreviewViewModel, PreviewParameters, WalkStartParameters>(parameters);
                default:
                    return null;
            }
        }

        /// <summary>
        /// The target belongs to the conflicting branding, so the user is shown that branding and
        /// it is stored once confirmed. True when the current branding is the target's one now.
        /// </summary>
        public async Task<bool> ResolveBrandingConflict(Branding conflict, IMapLocation target)
        {
            if (conflict.Equals(BrandingService.Current))
            {
                return true;
            }

            return await NavigationService.Navigate<BrandingPreviewViewModel, BrandingPreviewParameters, bool>(new BrandingPreviewParameters(conflict));
        }

        public async Task<PreviewParameters> BuildBrandingPreview(int profileId)
        {
            Branding branding;
            try
            {
                branding = await BrandingService.GetBrandingByProfile(profileId);
            }
            catch (HttpConflictException ex)
            {
                throw new ArgumentException(ex.Message, ex);
            }

            return new PreviewParameters(branding: branding ?? throw NotFound());
        }

        public Task<PreviewParameters> BuildWalkSelectorPreview(int stationId)
        {
            return BuildInBranding(async brandingId =>
            {
                var station = await RemoteService.GetStationByID(stationId, brandingId) ?? throw NotFound();
                var walks = await RemoteService.GetLinkedWalksFromStation(stationId, CultureInfo.CurrentUICulture.TwoLetterISOLanguageName, brandingId);

                return new PreviewParameters(station: station, walks: walks ?? throw NotFound());
            });
        }

        public Task<PreviewParameters> BuildStationPreview(int walkId, int stationId)
        {
            return BuildInBranding(async brandingId =>
            {
                var walk = await RemoteService.GetWalkByID(walkId, includeStations: true, conflictBrandingId: brandingId) ?? throw NotFound();
                var station = walk.Navigation.GetStationById(stationId) ?? throw NotFound();

                return new PreviewParameters(walk, station);
            });
        }

        public Task<PreviewParameters> BuildWalkPreview(int walkId, bool includeStations = false)
        {
            return BuildInBranding(async brandingId =>
                new PreviewParameters(await RemoteService.GetWalkByID(walkId, includeStations: includeStations, conflictBrandingId: brandingId) ?? throw NotFound()));
        }

        /// <summary>
        /// Builds under the current branding first; on a conflict it builds again under the
        /// branding the server names and marks the result with that branding.
        /// </summary>
        private async Task<PreviewParameters> BuildInBranding(Func<int?, Task<PreviewParameters>> build)
        {
            try
            {
                return await build(null);
            }
            catch (HttpConflictException ex) when (ex.BrandingId.HasValue)
            {
                var branding = await BrandingService.GetBrandingByProfile(ex.BrandingId.Value) ?? throw NotFound();
                var parameters = await build(ex.BrandingId);

                parameters.Branding = branding;
                parameters.HasBrandingConflict = true;

                return parameters;
            }
        }

        private static ArgumentException NotFound() => new ArgumentException("NotFoundBody".Localize());
    }
}
