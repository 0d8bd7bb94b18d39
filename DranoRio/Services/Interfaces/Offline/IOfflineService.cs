/*
 * Loads stored offline content: a walk with optional stations, a conflict branding id and a
 * temporary prefix, or the walk's translation, stations or author by walk id and language. It also
 * loads brandings and the full list of offline manager items. Aliases bind Walk and Translation to
 * the Walks namespace types.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DranoRio.Models.Entities.Account;
using DranoRio.Models.Entities.Stations;
using DranoRio.Models.Entities.UI.Offline;
using DranoRio.Models.Entities.Walks;
using Walk = DranoRio.Models.Entities.Walks.Walk;
using Translation = DranoRio.Models.Entities.Walks.Translation;

namespace DranoRio.Services.Interfaces.Offline {

    public interface IOfflineService {
        Task<Translation> LoadWalkTranslationAsync(int walkId, string lang);
        Task<List<Station>> LoadWalkStationsAsync(int walkId, string lang);
        Task<Walk> LoadWalkAsync(int walkId, string lang, bool includeStations = false, int? conflictBrandingId = null, string tmpPrefix = null);
        Task<Profile> LoadWalkAuthorAsync(int walkId, string lang);
        Task<Branding> LoadBrandingAsync(int brandingId, string tmpPrefix = null);
        Task<List<OfflineManagerItem>> LoadAll();
    }

}
