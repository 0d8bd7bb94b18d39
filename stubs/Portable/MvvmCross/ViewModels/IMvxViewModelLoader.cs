// Stands in for MvvmCross's view-model loader, which builds the view models that navigation shows.
using System;

namespace MvvmCross.ViewModels
{
    public interface IMvxViewModelLoader
    {
        IMvxViewModel LoadViewModel(Type viewModelType);
    }
}
