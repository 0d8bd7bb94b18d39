// Stands in for Shiny's job registration: the job's info is kept in the container for the job
// manager.
using Microsoft.Extensions.DependencyInjection;
using Shiny.Jobs;

namespace Shiny
{
    public static class JobExtensions
    {
        public static void RegisterJob(this IServiceCollection services, JobInfo jobInfo) => services.AddSingleton(jobInfo);
    }
}
