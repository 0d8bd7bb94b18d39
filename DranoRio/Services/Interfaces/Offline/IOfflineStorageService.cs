/*
 * Manages stored offline walks by id and language. It computes total or per-walk size as a long
 * and checks whether the latest walk or branding is stored. Walks can be stored, updated and
 * removed, and the long-running calls take optional float progress and cancellation.
 */
using System.Threading;
using System.Threading.Tasks;

namespace DranoRio.Services.Interfaces.Offline {

    public interface IOfflineStorageService {
        Task<long> CalculateSizeAsync();
        Task<long> CalculateSizeAsync(int id, string lang);

        Task<bool> IsLatestBrandingStored(int uid, CancellationToken cancelToken = default);

        Task<bool> IsLatestWalkStored(int id, string lang, CancellationToken cancelToken = default);

        Task StoreAsync(int id, string lang, System.IProgress<float> progress = null, CancellationToken cancellationToken = default);

        /// <summary>
        /// Unlike StoreAsync, updates of walks and brandings report success as a boolean.
        /// </summary>
        Task<bool> UpdateAsync(int id, string lang, System.IProgress<float> progress = null, CancellationToken cancellationToken = default);

        Task<bool> UpdateBrandingAsync(int id, CancellationToken cancellationToken = default);

        Task RemoveAsync(int id, string lang);

        Task RemoveAllAsync();
    }
}
