// Stands in for the shared part of MvvmCross's awaitable commands: one run at a time unless
// concurrent runs are allowed, a cancellation token per run, and Execute that does not wait.
using System;
using System.Threading;
using System.Threading.Tasks;

namespace MvvmCross.Commands
{
    public abstract class MvxAsyncCommandBase : MvxCommandBase
    {
        private readonly bool _allowConcurrentExecutions;
        private CancellationTokenSource _cancellation;
        private int _running;

        protected MvxAsyncCommandBase(bool allowConcurrentExecutions)
        {
            _allowConcurrentExecutions = allowConcurrentExecutions;
        }

        protected bool IsRunning => _running > 0;

        protected bool CanStart => _allowConcurrentExecutions || !IsRunning;

        public void Cancel() => _cancellation?.Cancel();

        protected async Task Run(Func<CancellationToken, Task> execute)
        {
            if (!CanStart)
            {
                return;
            }
            Interlocked.Increment(ref _running);
            _cancellation = new CancellationTokenSource();
            RaiseCanExecuteChanged();
            try
            {
                await execute(_cancellation.Token);
            }
            finally
            {
                Interlocked.Decrement(ref _running);
                RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Fire and forget, as a bound button does; an exception surfaces on the thread pool.
        /// </summary>
        protected static async void Forget(Task task) => await task;
    }
}
