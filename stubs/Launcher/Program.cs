// Stands in for Android starting the app, and does no more than that: dotnet run --project
// stubs/Launcher [-- --backend URL --matomo URL --directions URL]. For the URLs not given it starts
// the stub server, and it points the app's three URL settings at them. Then it creates BaseApplication and calls OnCreate, and does what the
// launcher activity SplashScreen does: the setup, then the app start.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Acr.Settings;
using Android.Runtime;
using DranoRio;
using DranoRio.Droid;
using DranoRio.Services.Implementations.Remote;
using FenbeFen.Plugin.Directions.Droid.Tasks;
using MvvmCross;
using MvvmCross.Platforms.Android;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.Presenters;
using Stubs.Server;

namespace Stubs.Launcher
{
    /// <summary>
    /// Prints the stub server's URL, then one line per view shown, and once the app has started the
    /// activity on top; then it exits.
    /// </summary>
    public static class Program
    {
        public static async Task<int> Main(string[] args)
        {
            var urls = new Dictionary<string, string>();
            for (var i = 0; i < args.Length; i += 2)
            {
                if (!new[] { "--backend", "--matomo", "--directions" }.Contains(args[i]) || i + 1 == args.Length)
                {
                    Console.Error.WriteLine("usage: Stubs.Launcher [--backend URL] [--matomo URL] [--directions URL]");
                    return 2;
                }
                urls[args[i]] = args[i + 1];
            }

            using (var server = urls.Count < 3 ? new StubServer() : null)
            {
                if (server != null)
                {
                    Console.WriteLine($"stub server: {server.Start()}");
                }
                // The stub server answers the backend and Matomo at its base URL.
                CrossSettings.Current.Set(BaseService.BASE_URL_KEY, urls.GetValueOrDefault("--backend", server?.BaseUrl));
                CrossSettings.Current.Set(App.MATOMO_URL_KEY, urls.GetValueOrDefault("--matomo", server?.BaseUrl));
                CrossSettings.Current.Set(DirectionRequestTask.DIRECTIONS_URL_KEY, urls.GetValueOrDefault("--directions", server?.DirectionsUrl));

                var application = new BaseApplication(IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
                application.OnCreate();

                var setup = MvxAndroidSetupSingleton.EnsureSingletonAvailable(application);
                setup.EnsureInitialized();
                var presenter = (MvxAndroidViewPresenter)Mvx.IoCProvider.Resolve<IMvxViewPresenter>();
                Mvx.IoCProvider.RegisterSingleton<IMvxViewPresenter>(new ViewHost(presenter, Console.Out));
                await setup.RunAppStartAsync();
                Console.WriteLine($"on top: {Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>().Activity?.GetType().Name}");
            }
            return 0;
        }
    }
}
