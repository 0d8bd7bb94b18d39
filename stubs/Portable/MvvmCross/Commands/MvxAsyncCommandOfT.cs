// Stands in for MvvmCross's awaitable command on a parameter.
using System;
using System.Threading.Tasks;

namespace MvvmCross.Commands
{
    public class MvxAsyncCommand<T> : MvxAsyncCommandBase, IMvxCommand, IMvxAsyncCommand<T>
    {
        private readonly Func<T, Task> _execute;
        private readonly Func<T, bool> _canExecute;

        public MvxAsyncCommand(Func<T, Task> execute, Func<T, bool> canExecute = null, bool allowConcurrentExecutions = false)
            : base(allowConcurrentExecutions)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public bool CanExecute() => CanExecute(default(T));

        public bool CanExecute(object parameter) => CanExecute(parameter == null ? default : (T)parameter);

        public bool CanExecute(T parameter) => CanStart && (_canExecute == null || _canExecute(parameter));

        public void Execute() => Execute(default(T));

        public void Execute(object parameter) => Execute(parameter == null ? default : (T)parameter);

        public void Execute(T parameter) => Forget(ExecuteAsync(parameter));

        public Task ExecuteAsync(T parameter) => CanExecute(parameter) ? Run(_ => _execute(parameter)) : Task.CompletedTask;
    }
}
