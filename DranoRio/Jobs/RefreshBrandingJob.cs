using System.Threading;
using System.Threading.Tasks;
using DranoRio.Services.Interfaces.Remote;
using DranoRio.Utils.Exceptions.HttpRequest;
using Shiny.Jobs;

namespace DranoRio.Jobs
{
    /// <summary>
    /// Keeps the current branding up to date with the server. A branding the server no longer
    /// offers is replaced by the default one.
    /// </summary>
    public class RefreshBrandingJob : IJob
    {
        protected IBrandingService BrandingService { get; }

        public RefreshBrandingJob(IBrandingService brandingService)
        {
            BrandingService = brandingService;
        }

        public async Task Run(JobInfo jobInfo, CancellationToken cancelToken)
        {
            var current = BrandingService.Current;

            // The default branding lives in the app, so there is nothing to refresh.
            if (current.IsDefault)
            {
                return;
            }

            try
            {
                if (!await BrandingService.IsUpdateAvailable(current, cancelToken))
                {
                    return;
                }

                var update = await BrandingService.GetBrandingByProfile(current.Profile.Uid, true, cancelToken);

                if (update != null)
                {
                    await BrandingService.Store(update);
                }
            }
            catch (HttpConflictException)
            {
                await BrandingService.StoreDefault();
            }
        }
    }
}
