// Stands in for MvvmCross's app start: navigates to the registered first view model, once.
using System.Threading.Tasks;
using MvvmCross.Navigation;

namespace MvvmCross.ViewModels
{
    public class MvxAppStart<TViewModel> : IMvxAppStart where TViewModel : IMvxViewModel
    {
        private readonly IMvxNavigationService _navigationService;

        public MvxAppStart(IMvxNavigationService navigationService)
        {
            _navigationService = navigationService;
        }

        public bool IsStarted { get; private set; }

        /// <summary>
        /// This stub ignores hint; MvvmCross passes it to the application's startup and on to the
        /// first navigation.
        /// </summary>
        public async Task StartAsync(object hint = null)
        {
            if (IsStarted)
            {
                return;
            }
            IsStarted = true;
            await _navigationService.Navigate<TViewModel>();
        }
    }
}
