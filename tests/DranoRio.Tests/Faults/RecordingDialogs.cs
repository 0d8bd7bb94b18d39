/*
 * ConfirmAsync keeps the last config in Asked and completes at once with false, so code awaiting a
 * confirmation sees it declined and the question stays readable.
 */
using System.Threading;
using System.Threading.Tasks;
using Acr.UserDialogs;

namespace DranoRio.Tests.Faults
{
    /// <summary>Keeps the last question asked and answers no.</summary>
    public class RecordingDialogs : IUserDialogs
    {
        public ConfirmConfig Asked { get; private set; }

        public Task<bool> ConfirmAsync(ConfirmConfig config, CancellationToken? cancelToken = null)
        {
            Asked = config;
            return Task.FromResult(false);
        }
    }
}
