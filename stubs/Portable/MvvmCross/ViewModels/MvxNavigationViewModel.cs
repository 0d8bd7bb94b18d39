// Stands in for MvvmCross's view-model base that carries the navigation service.
using MvvmCross.Logging;
using MvvmCross.Navigation;

namespace MvvmCross.ViewModels
{
    public abstract class MvxNavigationViewModel : MvxViewModel
    {
        protected MvxNavigationViewModel(IMvxLogProvider logProvider, IMvxNavigationService navigationService)
        {
            LogProvider = logProvider;
            NavigationService = navigationService;
        }

        protected virtual IMvxLogProvider LogProvider { get; }

        protected virtual IMvxNavigationService NavigationService { get; }
    }
}
