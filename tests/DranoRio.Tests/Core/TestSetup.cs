using System.Collections.Generic;
using System.Threading.Tasks;
using DranoRio.Tests.Matomo;
using DranoRio.Tests.Notifications;
using FenbeFen.Plugin.Matomo;
using FenbeFen.Plugin.Notifications;
using FenbeFen.Plugin.Referrer;
using MvvmCross;
using MvvmCross.Core;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;

namespace DranoRio.Tests.Core
{
    /// <summary>
    /// The portable setup of App. It registers what the Android plugins (015, 006, 008) register,
    /// and presents by recording each shown view model.
    /// </summary>
    public class TestSetup : MvxSetup<App>, IMvxViewPresenter
    {
        public List<IMvxViewModel> Shown { get; } = new List<IMvxViewModel>();

        public FakeNotificationService Notifications { get; } = new FakeNotificationService();

        protected override void LoadPlugins()
        {
            base.LoadPlugins();
            Mvx.IoCProvider.RegisterSingleton<IMatomo>(new TestTracker());
            Mvx.IoCProvider.RegisterSingleton<INotificationService>(Notifications);
            Mvx.IoCProvider.RegisterSingleton<IReferrer>(new NoReferrer());
        }

        protected override IMvxViewPresenter CreateViewPresenter() => this;

        public Task<bool> Show(MvxViewModelRequest request)
        {
            Shown.Add(request.ViewModelInstance);
            return Task.FromResult(true);
        }

        public Task<bool> Close(IMvxViewModel viewModel) => Task.FromResult(true);
    }
}
