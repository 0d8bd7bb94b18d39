// Stands in for MvvmCross's typed awaitable command contract.
using System.Threading.Tasks;

namespace MvvmCross.Commands
{
    public interface IMvxAsyncCommand<T> : IMvxCommand<T>
    {
        Task ExecuteAsync(T parameter);

        void Cancel();
    }
}
