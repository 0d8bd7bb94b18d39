// Stands in for Android starting the app, and does no more than that: dotnet run --project
// stubs/Launcher [-- --backend URL]. Without a URL it starts the stub server and points the app's
// URL settings at it. Then it creates BaseApplication and calls OnCreate, and does what the
// launcher activity SplashScreen does: the setup, then the app start.
using System;
using System.Threading.Tasks;
using Acr.Settings;
using Android.Runtime;
using DranoRio.Droid;
using DranoRio.Services.Implementations.Remote;
using MvvmCross;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.Presenters;
using Stubs.Server;

namespace Stubs.Launcher
{
    /// <summary>
    /// Prints the stub server's URL, then one line per view shown, and exits once the app has
    /// started.
    /// </summary>
    public static class Program
    {
        public static async Task<int> Main(string[] args)
        {
            string backend = null;
            for (var i = 0; i < args.Length; i += 2)
            {
                if (args[i] != "--backend" || i + 1 == args.Length)
                {
                    Console.Error.WriteLine("usage: Stubs.Launcher [--backend URL]");
                    return 2;
                }
                backend = args[i + 1];
            }

            using (var server = backend == null ? new StubServer() : null)
            {
                if (server != null)
                {
                    backend = server.Start();
                    Console.WriteLine($"stub server: {backend}");
                }
                CrossSettings.Current.Set(BaseService.BASE_URL_KEY, backend);

                var application = new BaseApplication(IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
                application.OnCreate();

                var setup = MvxAndroidSetupSingleton.EnsureSingletonAvailable(application);
                setup.EnsureInitialized();
                var presenter = (MvxAndroidViewPresenter)Mvx.IoCProvider.Resolve<IMvxViewPresenter>();
                Mvx.IoCProvider.RegisterSingleton<IMvxViewPresenter>(new ViewHost(presenter, Console.Out));
                await setup.RunAppStartAsync();
            }
            return 0;
        }
    }
}
