// Stands in for MvvmCross's view model that hands a result back to the navigation that opened it.
using System.Threading.Tasks;

namespace MvvmCross.ViewModels
{
    public interface IMvxViewModelResult<TResult> : IMvxViewModel
    {
        TaskCompletionSource<object> CloseCompletionSource { get; set; }
    }
}
