// Stands in for Shiny's background job contract.
using System.Threading;
using System.Threading.Tasks;

namespace Shiny.Jobs
{
    public interface IJob
    {
        Task Run(JobInfo jobInfo, CancellationToken cancelToken);
    }
}
