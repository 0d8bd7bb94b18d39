// Stands in for MvvmCross's navigation service. It builds the view model through the container,
// prepares and initializes it, asks the presenter to show it and, for a result, waits for Close.
using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;

namespace MvvmCross.Navigation
{
    public class MvxNavigationService : IMvxNavigationService
    {
        private readonly IMvxViewModelLoader _viewModelLoader;

        public MvxNavigationService() : this(null, new MvxViewModelLoader())
        {
        }

        /// <summary>
        /// There is no navigation cache here; the first argument is accepted and unused.
        /// </summary>
        public MvxNavigationService(object navigationCache, IMvxViewModelLoader viewModelLoader)
        {
            _viewModelLoader = viewModelLoader;
        }

        private static IMvxViewPresenter Presenter
            => Mvx.IoCProvider.CanResolve<IMvxViewPresenter>() ? Mvx.IoCProvider.Resolve<IMvxViewPresenter>() : null;

        public Task<bool> Navigate<TViewModel>(IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            where TViewModel : IMvxViewModel
            => Navigate(typeof(TViewModel), presentationBundle, cancellationToken);

        public Task<bool> Navigate<TViewModel, TParameter>(TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            where TViewModel : IMvxViewModel<TParameter>
            => Navigate(typeof(TViewModel), param, presentationBundle, cancellationToken);

        public async Task<TResult> Navigate<TViewModel, TResult>(IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            where TViewModel : IMvxViewModelResult<TResult>
        {
            var viewModel = (TViewModel)Build(typeof(TViewModel));
            return await ShowForResult<TResult>(viewModel, vm => vm.Prepare(), presentationBundle, cancellationToken);
        }

        public async Task<TResult> Navigate<TViewModel, TParameter, TResult>(TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            where TViewModel : IMvxViewModel<TParameter, TResult>
        {
            var viewModel = (TViewModel)Build(typeof(TViewModel));
            return await ShowForResult<TResult>(viewModel, vm =>
            {
                vm.Prepare();
                ((IMvxViewModel<TParameter>)vm).Prepare(param);
            }, presentationBundle, cancellationToken);
        }

        public Task<bool> Navigate(Type viewModelType, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            => Show(Build(viewModelType), vm => vm.Prepare(), presentationBundle);

        public Task<bool> Navigate<TParameter>(Type viewModelType, TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
            => Show(Build(viewModelType), vm =>
            {
                vm.Prepare();
                (vm as IMvxViewModel<TParameter>)?.Prepare(param);
            }, presentationBundle);

        /// <summary>
        /// Returns false when no route of the loaded assemblies matches the URL.
        /// </summary>
        public async Task<bool> Navigate(string path, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
        {
            foreach (var route in AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetCustomAttributes<MvxNavigationAttribute>()))
            {
                var match = Regex.Match(path, route.UrlRegex, RegexOptions.IgnoreCase);
                if (!match.Success)
                {
                    continue;
                }
                return await Show(Build(route.ViewModelOrFacade), vm =>
                {
                    CallInit(vm, match);
                    vm.Prepare();
                }, presentationBundle);
            }
            return false;
        }

        public async Task<bool> Close(IMvxViewModel viewModel, CancellationToken cancellationToken = default)
            => Presenter == null || await Presenter.Close(viewModel);

        /// <summary>
        /// The result is taken from the view model before its view closes, so that the closing view
        /// does not cancel it, and is set once the view is closed.
        /// </summary>
        public async Task<bool> Close<TResult>(IMvxViewModelResult<TResult> viewModel, TResult result, CancellationToken cancellationToken = default)
        {
            var completion = viewModel.CloseCompletionSource;
            viewModel.CloseCompletionSource = null;
            var closed = await Close((IMvxViewModel)viewModel, cancellationToken);
            // This stub sets the result even when the close fails, whereas MvvmCross sets it only
            // after a successful close and otherwise hands the completion source back to the view
            // model.
            completion?.TrySetResult(result);
            return closed;
        }

        private IMvxViewModel Build(Type viewModelType) => _viewModelLoader.LoadViewModel(viewModelType);

        private static async Task<bool> Show(IMvxViewModel viewModel, Action<IMvxViewModel> prepare, IMvxBundle presentationBundle)
        {
            prepare(viewModel);
            await viewModel.Initialize();
            return Presenter == null || await Presenter.Show(new MvxViewModelRequest(viewModel, presentationBundle));
        }

        /// <summary>
        /// A view closed without a result (its completion cancelled) gives the default result.
        /// </summary>
        private static async Task<TResult> ShowForResult<TResult>(IMvxViewModelResult<TResult> viewModel, Action<IMvxViewModel> prepare, IMvxBundle presentationBundle, CancellationToken cancellationToken)
        {
            var completion = new TaskCompletionSource<object>();
            viewModel.CloseCompletionSource = completion;
            using (cancellationToken.Register(() => completion.TrySetCanceled()))
            {
                if (!await Show(viewModel, prepare, presentationBundle))
                {
                    return default;
                }
                try
                {
                    return (TResult)await completion.Task;
                }
                catch (OperationCanceledException)
                {
                    return default;
                }
            }
        }

        /// <summary>
        /// Only the first public Init whose parameters are all strings is called, with each
        /// matching named group or null; MvvmCross's loader also converts route values to other
        /// simple parameter types.
        /// </summary>
        private static void CallInit(IMvxViewModel viewModel, Match match)
        {
            var init = viewModel.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(m => m.Name == "Init" && m.GetParameters().All(p => p.ParameterType == typeof(string)));
            if (init == null)
            {
                return;
            }
            var arguments = init.GetParameters()
                .Select(p => match.Groups[p.Name].Success ? match.Groups[p.Name].Value : null)
                .ToArray<object>();
            init.Invoke(viewModel, arguments);
        }
    }
}
