// Stands in for MvvmCross's lookup of the view that shows a view model.
using System;

namespace MvvmCross.Views
{
    public interface IMvxViewsContainer
    {
        Type GetViewType(Type viewModelType);
    }
}
