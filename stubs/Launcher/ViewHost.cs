// Sits between the navigation and the app's presenter, which keeps the screen, and prints each view
// the presenter is asked to show with its view model.
using System.IO;
using System.Threading.Tasks;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;

namespace Stubs.Launcher
{
    public class ViewHost : IMvxViewPresenter
    {
        private readonly MvxAndroidViewPresenter _presenter;
        private readonly TextWriter _output;

        public ViewHost(MvxAndroidViewPresenter presenter, TextWriter output)
        {
            _presenter = presenter;
            _output = output;
        }

        public Task<bool> Show(MvxViewModelRequest request)
        {
            var view = _presenter.ViewsContainer.GetViewType(request.ViewModelType);
            _output.WriteLine(view == null
                ? $"show {request.ViewModelType.Name} (no view shows it)"
                : $"show {request.ViewModelType.Name} in {view.Name}");

            return _presenter.Show(request);
        }

        public Task<bool> Close(IMvxViewModel viewModel)
        {
            return _presenter.Close(viewModel);
        }
    }
}
