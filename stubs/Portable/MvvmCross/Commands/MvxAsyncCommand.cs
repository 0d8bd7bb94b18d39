// Stands in for MvvmCross's awaitable command.
using System;
using System.Threading.Tasks;

namespace MvvmCross.Commands
{
    public class MvxAsyncCommand : MvxAsyncCommandBase, IMvxAsyncCommand
    {
        private readonly Func<Task> _execute;
        private readonly Func<bool> _canExecute;

        public MvxAsyncCommand(Func<Task> execute, Func<bool> canExecute = null, bool allowConcurrentExecutions = false)
            : base(allowConcurrentExecutions)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public bool CanExecute() => CanStart && (_canExecute == null || _canExecute());

        public bool CanExecute(object parameter) => CanExecute();

        public void Execute() => Forget(ExecuteAsync());

        public void Execute(object parameter) => Forget(ExecuteAsync(parameter));

        public Task ExecuteAsync(object parameter = null) => CanExecute() ? Run(_ => _execute()) : Task.CompletedTask;
    }
}
