// Stands in for MvvmCross's command that runs an action.
using System;

namespace MvvmCross.Commands
{
    public class MvxCommand : MvxCommandBase, IMvxCommand
    {
        private readonly Action _execute;

        public MvxCommand(Action execute)
        {
            _execute = execute;
        }

        /// <summary>
        /// Always true: this stub takes no canExecute delegate, while MvvmCross consults one when
        /// given.
        /// </summary>
        public bool CanExecute() => true;

        public bool CanExecute(object parameter) => true;

        public void Execute() => _execute();

        public void Execute(object parameter) => _execute();
    }
}
