using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using DranoRio.Tests.Notifications;
using FenbeFen.Plugin.Notifications;
using MvvmCross;
using MvvmCross.Core;
using MvvmCross.Platforms.Android;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;

namespace DranoRio.Tests.Core
{
    /// <summary>
    /// The portable setup of App with the Android plugins the app ships, and an activity on top as
    /// the Android setup tracks it. Banners are recorded instead of shown, and so are the presented
    /// and closed view models.
    /// </summary>
    public class TestSetup : MvxSetup<App>, IMvxViewPresenter
    {
        public List<IMvxViewModel> Shown { get; } = new List<IMvxViewModel>();

        public List<IMvxViewModel> Closed { get; } = new List<IMvxViewModel>();

        public FakeNotificationService Notifications { get; } = new FakeNotificationService();

        public AndroidX.Fragment.App.FragmentActivity Activity { get; } = new AndroidX.Fragment.App.FragmentActivity();

        protected override IEnumerable<Assembly> GetPluginAssemblies() => base.GetPluginAssemblies()
            .Concat(new[]
            {
                typeof(FenbeFen.Plugin.Matomo.Droid.Plugin).Assembly,
                typeof(FenbeFen.Plugin.Notifications.Droid.Plugin).Assembly,
                typeof(FenbeFen.Plugin.Referrer.Droid.Plugin).Assembly,
                typeof(FenbeFen.Plugin.Directions.Droid.Plugin).Assembly,
                typeof(FenbeFen.Plugin.SettingsDialog.Droid.Plugin).Assembly,
                typeof(FenbeFen.Plugin.GeoLocator.Droid.Plugin).Assembly,
                typeof(FenbeFen.Plugin.IdleTimer.Droid.Plugin).Assembly,
                typeof(FenbeFen.Plugin.GeoFence.Droid.Plugin).Assembly
            })
            .Distinct();

        protected override void InitializeIoC()
        {
            base.InitializeIoC();
            Mvx.IoCProvider.RegisterSingleton<IMvxAndroidCurrentTopActivity>(new MvxAndroidCurrentTopActivity { Activity = Activity });
        }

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

        public Task<bool> Close(IMvxViewModel viewModel)
        {
            Closed.Add(viewModel);
            return Task.FromResult(true);
        }
    }
}
