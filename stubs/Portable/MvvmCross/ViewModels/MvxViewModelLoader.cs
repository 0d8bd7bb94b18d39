// Stands in for MvvmCross's view-model loader: builds through the container, so constructors get
// their services.
using System;

namespace MvvmCross.ViewModels
{
    public class MvxViewModelLoader : IMvxViewModelLoader
    {
        public IMvxViewModel LoadViewModel(Type viewModelType) => (IMvxViewModel)Mvx.IoCProvider.IoCConstruct(viewModelType);
    }
}
