/*
 * Downloads assets with optional float progress and cancellation, and removes them again. Batch
 * download and single removal report success as a boolean, while single download and batch removal
 * return plain tasks.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using DranoRio.Models.Interfaces;

namespace DranoRio.Services.Interfaces {

    public interface IDownloadService {
        Task<bool> DownloadFilesAsync(List<IAsset> assets, System.IProgress<float> progress = null, CancellationToken cancellationToken = default);
        Task DownloadFileAsync(IAsset asset, System.IProgress<float> progress = null, CancellationToken cancellationToken = default);
        Task RemoveAll(List<IAsset> assets);
        Task<bool> Remove(IAsset file);
    }

}
