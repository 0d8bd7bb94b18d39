using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using DranoRio.Tests.Notifications;
using FenbeFen.Plugin.Notifications;
using MvvmCross;
using MvvmCross.Core;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;

namespace DranoRio.Tests.Core
{
    /// <summary>
    /// The portable setup of App with the Android plugins the app ships (Matomo, notifications,
    /// referrer). Banners are recorded instead of shown, and so are the presented view models.
    /// </summary>
    public class TestSetup : MvxSetup<App>, IMvxViewPresenter
    {
        public List<IMvxViewModel> Shown { get; } = new List<IMvxViewModel>();

        public FakeNotificationService Notifications { get; } = new FakeNotificationService();

        protected override IEnumerable<Assembly> GetPluginAssemblies() => base.GetPluginAssemblies()
            .Concat(new[]
            {
                typeof(FenbeFen.Plugin.Matomo.Droid.Plugin).Assembly,
                typeof(FenbeFen.Plugin.Notifications.Droid.Plugin).Assembly,
                typeof(FenbeFen.Plugin.Referrer.Droid.Plugin).Assembly
            })
            .Distinct();

        protected override void LoadPlugins()
        {
            base.LoadPlugins();
            Mvx.IoCProvider.RegisterSingleton<INotificationService>(Notifications);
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
