// Stands in for Shiny's job manager: keeps the registered and scheduled jobs by name and runs one
// by name, building it from the service container.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;

namespace Shiny.Jobs
{
    public class JobManager : IJobManager
    {
        private readonly IServiceProvider _services;
        private readonly ConcurrentDictionary<string, JobInfo> _jobs = new ConcurrentDictionary<string, JobInfo>();

        public JobManager(IServiceProvider services, IEnumerable<JobInfo> registeredJobs)
        {
            _services = services;
            foreach (var job in registeredJobs)
            {
                _jobs[job.Identifier] = job;
            }
        }

        public Task<JobInfo> GetJob(string jobIdentifier)
            => Task.FromResult(_jobs.TryGetValue(jobIdentifier, out var job) ? job : null);

        /// <summary>
        /// Here Schedule only stores the info, replacing any job with the same identifier. Shiny
        /// also hands the job to the platform, which runs it without a call to Run.
        /// </summary>
        public Task Schedule(JobInfo jobInfo)
        {
            _jobs[jobInfo.Identifier] = jobInfo;
            return Task.CompletedTask;
        }

        public Task Run(string jobIdentifier, CancellationToken cancelToken = default)
        {
            if (!_jobs.TryGetValue(jobIdentifier, out var jobInfo))
            {
                throw new ArgumentException($"No job named {jobIdentifier}", nameof(jobIdentifier));
            }
            var job = (IJob)ActivatorUtilities.CreateInstance(_services, jobInfo.Type);
            return job.Run(jobInfo, cancelToken);
        }
    }
}
