// Stands in for Shiny's job manager. The schedule belongs to the OS, so here a job runs when Run
// names it.
using System.Threading;
using System.Threading.Tasks;

namespace Shiny.Jobs
{
    public interface IJobManager
    {
        Task<JobInfo> GetJob(string jobIdentifier);

        Task Schedule(JobInfo jobInfo);

        Task Run(string jobIdentifier, CancellationToken cancelToken = default);
    }
}
