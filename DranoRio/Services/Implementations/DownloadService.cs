using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using DranoRio.Models.Interfaces;
using DranoRio.Services.Interfaces;
using MvvmCross.Logging;

namespace DranoRio.Services.Implementations
{
    /// <summary>
    /// Fetches each asset's remote file into its local path (SpecialFolder/LocalPath/FileName), so
    /// Asset.Resource resolves to the local copy afterwards.
    /// </summary>
    public class DownloadService : IDownloadService
    {
        private static readonly HttpClient Client = new HttpClient();

        protected IFileStorageService FileStorageService { get; }

        protected IMvxLog LogService { get; }

        public DownloadService(IFileStorageService fileStorageService, IMvxLog logService)
        {
            FileStorageService = fileStorageService;
            LogService = logService;
        }

        /// <summary>
        /// Downloads one file after the other. Progress runs from 0 to 1 over all files, each
        /// file weighing the same; the first failure stops the run and gives false.
        /// </summary>
        public async Task<bool> DownloadFilesAsync(List<IAsset> assets, IProgress<float> progress = null, CancellationToken cancellationToken = default)
        {
            for (var i = 0; i < assets.Count; i++)
            {
                var done = i;
                var fileProgress = progress == null ? null : new Progress<float>(value => progress.Report((done + value) / assets.Count));

                try
                {
                    await DownloadFileAsync(assets[i], fileProgress, cancellationToken);
                }
                catch (Exception ex)
                {
                    LogService.ErrorException($"Download of {assets[i].RemoteUrl} failed", ex);
                    return false;
                }
            }

            progress?.Report(1f);
            return true;
        }

        /// <summary>
        /// Throws when the server does not answer with the file or the file cannot be written.
        /// </summary>
        public async Task DownloadFileAsync(IAsset asset, IProgress<float> progress = null, CancellationToken cancellationToken = default)
        {
            using (var response = await Client.GetAsync(asset.RemoteUrl, HttpCompletionOption.ResponseHeadersRead, cancellationToken))
            {
                response.EnsureSuccessStatusCode();

                var length = response.Content.Headers.ContentLength;
                var bytesProgress = progress == null || !length.HasValue || length.Value == 0
                    ? null
                    : new Progress<long>(bytes => progress.Report((float)bytes / length.Value));

                using (var stream = await response.Content.ReadAsStreamAsync())
                {
                    if (!await FileStorageService.SaveAsync(asset.AbsoluteResourcePath, stream, bytesProgress, cancellationToken))
                    {
                        cancellationToken.ThrowIfCancellationRequested();
                        throw new System.IO.IOException($"Unable to write {asset.AbsoluteResourcePath}");
                    }
                }
            }

            progress?.Report(1f);
        }

        public async Task RemoveAll(List<IAsset> assets)
        {
            foreach (var asset in assets)
            {
                await Remove(asset);
            }
        }

        public Task<bool> Remove(IAsset file)
        {
            return FileStorageService.Delete(file.AbsoluteResourcePath);
        }
    }
}
