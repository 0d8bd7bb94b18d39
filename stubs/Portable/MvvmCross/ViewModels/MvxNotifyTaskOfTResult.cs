// Stands in for MvvmCross's observable task with a result; Result is the default until it succeeds.
using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace MvvmCross.ViewModels
{
    public sealed class MvxNotifyTask<TResult> : INotifyPropertyChanged
    {
        private readonly TResult _defaultResult;

        internal MvxNotifyTask(Task<TResult> task, TResult defaultResult, Action<Exception> onException)
        {
            Task = task;
            _defaultResult = defaultResult;
            TaskCompleted = MvxNotifyTask.Watch(task, onException, name => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name)));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public Task<TResult> Task { get; }

        public Task TaskCompleted { get; }

        public TResult Result => Task.Status == TaskStatus.RanToCompletion ? Task.Result : _defaultResult;

        public bool IsCompleted => Task.IsCompleted;

        public bool IsNotCompleted => !Task.IsCompleted;

        public bool IsSuccessfullyCompleted => Task.Status == TaskStatus.RanToCompletion;

        public bool IsFaulted => Task.IsFaulted;

        /// <summary>
        /// Here this is the inner exception itself. In MvvmCross, Exception is the task's
        /// AggregateException, and InnerException gives this one.
        /// </summary>
        public Exception Exception => Task.Exception?.InnerException;
    }
}
