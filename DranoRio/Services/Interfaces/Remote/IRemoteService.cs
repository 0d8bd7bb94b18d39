/*
 * Fetches walks, stations, walk translations and paged walk lists from the remote side, and checks
 * walks for updates since a fetch time. Feedback, reports and support content are sent as string
 * maps. The data calls accept cancellation, but the three message calls do not.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using DranoRio.Models.Entities.Account;
using DranoRio.Models.Entities.Stations;
using DranoRio.Models.Entities.System.List;
using DranoRio.Models.Entities.Walks;
using Translation = DranoRio.Models.Entities.Walks.Translation;

namespace DranoRio.Services.Interfaces.Remote {

    public interface IRemoteService {
        /// <summary>
        /// Every option has a default: locale and conflict branding are unset, stations are
        /// excluded, and forceRemote, skipBranding and isStrictLanguage are false.
        /// </summary>
        Task<Walk> GetWalkByID(int id, string locale = null, bool includeStations = false, int? conflictBrandingId = null, bool forceRemote = false, bool skipBranding = false, bool isStrictLanguage = false, CancellationToken cancellationToken = default);
        Task<List<Station>> GetWalkStations(int id, string locale, CancellationToken cancellationToken = default);
        Task<Translation> GetWalkLocalization(int id, string locale, CancellationToken cancellationToken = default);
        Task<Station> GetStationByID(int id, int? conflictBrandingId = null, CancellationToken cancellationToken = default);
        Task<List<Walk>> GetLinkedWalksFromStation(int id, string locale, int? conflictBrandingId = null, CancellationToken cancellationToken = default);
        /// <summary>
        /// The query is a map of named values, and results come back as a PageResult of walks.
        /// </summary>
        Task<PageResult<Walk>> GetWalks(Dictionary<string, object> query, CancellationToken cancellationToken = default);

        Task<bool> IsWalkUpdateAvailable(int id, string lang, System.DateTime lastFetchedAt, CancellationToken cancelToken = default);

        /// <summary>
        /// Feedback needs a walk and a locale, Report needs only a walk, and Support needs neither.
        /// </summary>
        Task<bool> Feedback(int walkId, string locale, Dictionary<string, string> content);
        Task<bool> Report(int walkId, Dictionary<string, string> content);
        Task<bool> Support(Dictionary<string, string> content);
    }
}
