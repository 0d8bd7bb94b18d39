/*
 * Shows a preview chosen by PreviewType and returns walk start parameters. Builder methods
 * assemble PreviewParameters for a branding by profile id, a walk selector by station, a station
 * within a walk, or a walk with optional stations. A branding conflict with a map location
 * resolves to a boolean.
 */
using System.Threading.Tasks;
using DranoRio.Enumeration.Enums;
using DranoRio.Framework.Navigation.Parameters;
using DranoRio.Models.Entities.Account;
using DranoRio.Models.Interfaces;

namespace DranoRio.Services.Interfaces {

    public interface IPreviewService {
        Task<WalkStartParameters> ShowPreview(PreviewType type, PreviewParameters parameters);

        Task<bool> ResolveBrandingConflict(Branding conflict, IMapLocation target);

        Task<PreviewParameters> BuildBrandingPreview(int profileId);
        Task<PreviewParameters> BuildWalkSelectorPreview(int stationId);
        Task<PreviewParameters> BuildStationPreview(int walkId, int stationId);
        Task<PreviewParameters> BuildWalkPreview(int walkId, bool includeStations = false);
    }

}
