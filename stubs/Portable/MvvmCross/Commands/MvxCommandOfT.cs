// Stands in for MvvmCross's command that runs an action on its parameter.
using System;

namespace MvvmCross.Commands
{
    public class MvxCommand<T> : MvxCommandBase, IMvxCommand, IMvxCommand<T>
    {
        private readonly Action<T> _execute;

        public MvxCommand(Action<T> execute)
        {
            _execute = execute;
        }

        /// <summary>
        /// Always true for every overload: this stub takes no canExecute delegate, while MvvmCross
        /// consults one when given.
        /// </summary>
        public bool CanExecute() => true;

        public bool CanExecute(object parameter) => true;

        public bool CanExecute(T parameter) => true;

        public void Execute() => Execute(default(T));

        public void Execute(object parameter) => Execute(parameter == null ? default : (T)parameter);

        public void Execute(T parameter) => _execute(parameter);
    }
}
