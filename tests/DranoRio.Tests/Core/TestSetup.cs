using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using DranoRio.Tests.Notifications;
using DranoRio.ViewModels.Main;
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
                typeof(FenbeFen.Plugin.Directions.Droid.Plugin).Assembly,
                typeof(FenbeFen.Plugin.Matomo.Droid.Plugin).Assembly,
                typeof(FenbeFen.Plugin.Notifications.Droid.Plugin).Assembly,
                typeof(FenbeFen.Plugin.RateApp.Droid.Plugin).Assembly,
                typeof(FenbeFen.Plugin.Referrer.Droid.Plugin).Assembly,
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
            lock (Shown)
            {
                Shown.Add(request.ViewModelInstance);
            }
            return Task.FromResult(true);
        }

        /// <summary>
        /// The start screen, shown once per run by the app start.
        /// </summary>
        public async Task<StartViewModel> StartScreen()
        {
            await StartAsync();
            return await WaitFor<StartViewModel>(0);
        }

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

        public Task<bool> Close(IMvxViewModel viewModel)
        {
            Closed.Add(viewModel);
            return Task.FromResult(true);
        }
    }
}
