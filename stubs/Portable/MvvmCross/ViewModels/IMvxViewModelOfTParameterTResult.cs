// Stands in for MvvmCross's view model with both a parameter and a result.
namespace MvvmCross.ViewModels
{
    public interface IMvxViewModel<TParameter, TResult> : IMvxViewModel<TParameter>, IMvxViewModelResult<TResult>
    {
    }
}
