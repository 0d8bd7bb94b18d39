using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DranoRio.Droid.Presenter;
using DranoRio.ViewModels.Main;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;

namespace DranoRio.Tests.Core
{
    /// <summary>
    /// The app's presenter, wrapped as the launcher's ViewHost wraps it: it records the view
    /// models shown and closed, and hands each request on.
    /// </summary>
    public class ViewRecorder : IMvxViewPresenter
    {
        public ViewRecorder(ViewPresenter presenter)
        {
            Presenter = presenter;
        }

        public ViewPresenter Presenter { get; }

        public List<IMvxViewModel> Shown { get; } = new List<IMvxViewModel>();

        public List<IMvxViewModel> Closed { get; } = new List<IMvxViewModel>();

        public Task<bool> Show(MvxViewModelRequest request)
        {
            lock (Shown)
            {
                Shown.Add(request.ViewModelInstance);
            }
            return Presenter.Show(request);
        }

        public Task<bool> Close(IMvxViewModel viewModel)
        {
            Closed.Add(viewModel);
            return Presenter.Close(viewModel);
        }

        /// <summary>
        /// Shows each view model on the app's presenter, then closes the activities shown, and
        /// tells where each view was shown: its host view's name and its container, e.g.
        /// "ListSearchView:0", or ":0" for an activity.
        /// </summary>
        public async Task<Func<Type, string>> PlacesOf(params IMvxViewModel[] viewModels)
        {
            var before = Presenter.ShownViews.Count;
            foreach (var viewModel in viewModels)
            {
                if (!await Presenter.Show(new MvxViewModelRequest(viewModel)))
                {
                    throw new InvalidOperationException(viewModel.GetType().Name + " was not shown");
                }
            }
            var shown = Presenter.ShownViews.Skip(before).ToList();
            foreach (var activity in shown.Where(v => v.Host == null))
            {
                await Presenter.Close(activity.ViewModel);
            }
            var places = shown.ToDictionary(v => v.ViewType, v => v.Host?.ViewType.Name + ":" + v.ContainerId);
            return view => places[view];
        }

        /// <summary>
        /// The start screen, shown once per run by the app start.
        /// </summary>
        public Task<StartViewModel> StartScreen() => WaitFor<StartViewModel>(0);

        /// <summary>
        /// The first view model of the type shown since the count was <paramref name="since"/>, as
        /// soon as it is shown.
        /// </summary>
        public async Task<T> WaitFor<T>(int since) where T : class, IMvxViewModel
        {
            for (var i = 0; i < 200; i++)
            {
                lock (Shown)
                {
                    var shown = Shown.Skip(since).OfType<T>().FirstOrDefault();
                    if (shown != null)
                    {
                        return shown;
                    }
                }
                await Task.Delay(50);
            }
            throw new TimeoutException(typeof(T).Name + " was not shown");
        }
    }
}
