// Stands in for MvvmCross's typed command contract.
using System.Windows.Input;

namespace MvvmCross.Commands
{
    public interface IMvxCommand<T> : ICommand
    {
        void Execute(T parameter);

        bool CanExecute(T parameter);
    }
}
