/*
 * Holds the current and default branding and stores either a given branding or the default.
 * Brandings are fetched by profile id, optionally forcing a remote fetch, or as a list that can
 * include the default. Update checks and fetches accept cancellation.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using DranoRio.Models.Entities.Account;

namespace DranoRio.Services.Interfaces.Remote {

    public interface IBrandingService {
        bool HasStoredBranding { get; }
        Branding Current { get; }
        Branding Default { get; }

        Task<bool> StoreDefault();
        Task<bool> Store(Branding branding);
        Task<bool> IsUpdateAvailable(Branding branding, CancellationToken cancelToken = default);
        Task<Branding> GetBrandingByProfile(int id, bool forceRemote = false, CancellationToken cancelToken = default);
        Task<List<Branding>> GetBrandings(bool includeDefault = true, CancellationToken cancelToken = default);
    }
}
