// Stands in for MvvmCross's observable task: it starts the work at once, swallows its exception
// (handing it to onException) and raises property changes when the work ends.
using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace MvvmCross.ViewModels
{
    public sealed class MvxNotifyTask : INotifyPropertyChanged
    {
        private readonly Action<Exception> _onException;

        private MvxNotifyTask(Task task, Action<Exception> onException)
        {
            Task = task;
            _onException = onException;
            TaskCompleted = WatchAsync();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public Task Task { get; }

        /// <summary>
        /// Completes when the work has ended and the changes have been raised; it never faults.
        /// </summary>
        public Task TaskCompleted { get; }

        public bool IsCompleted => Task.IsCompleted;

        public bool IsNotCompleted => !Task.IsCompleted;

        public bool IsSuccessfullyCompleted => Task.Status == TaskStatus.RanToCompletion;

        public bool IsFaulted => Task.IsFaulted;

        /// <summary>
        /// Gives the inner exception; MvvmCross's Exception is the AggregateException itself.
        /// </summary>
        public Exception Exception => Task.Exception?.InnerException;

        public static MvxNotifyTask Create(Func<Task> asyncAction, Action<Exception> onException = null)
            => new MvxNotifyTask(Start(asyncAction), onException);

        public static MvxNotifyTask<TResult> Create<TResult>(Func<Task<TResult>> asyncAction, TResult defaultResult = default, Action<Exception> onException = null)
            => new MvxNotifyTask<TResult>(Start(asyncAction), defaultResult, onException);

        // A synchronous throw is reported like a faulted task.
        private static Task Start(Func<Task> asyncAction)
        {
            try
            {
                return asyncAction();
            }
            catch (Exception e)
            {
                return Task.FromException(e);
            }
        }

        private static Task<TResult> Start<TResult>(Func<Task<TResult>> asyncAction)
        {
            try
            {
                return asyncAction();
            }
            catch (Exception e)
            {
                return Task.FromException<TResult>(e);
            }
        }

        internal static async Task Watch(Task task, Action<Exception> onException, Action<string> raise)
        {
            try
            {
                await task;
            }
            catch (Exception e)
            {
                onException?.Invoke(task.Exception?.InnerException ?? e);
            }
            // All names are raised whatever the outcome, unlike MvvmCross. With no Task.Yield
            // before the await, a finished task raises them inside the constructor, before any
            // subscriber.
            foreach (var name in new[] { "Status", "IsCompleted", "IsNotCompleted", "IsSuccessfullyCompleted", "IsFaulted", "Exception", "Result" })
            {
                raise(name);
            }
        }

        private Task WatchAsync() => Watch(Task, _onException, name => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name)));
    }
}
