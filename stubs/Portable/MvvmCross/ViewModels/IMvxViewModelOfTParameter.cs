// Stands in for MvvmCross's view model that takes a navigation parameter.
namespace MvvmCross.ViewModels
{
    public interface IMvxViewModel<TParameter> : IMvxViewModel
    {
        void Prepare(TParameter parameter);
    }
}
