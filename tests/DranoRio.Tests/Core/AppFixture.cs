using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Acr.Settings;
using Android.App;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using DranoRio.Droid;
using DranoRio.Services.Implementations.Remote;
using FenbeFen.Plugin.Directions.Droid.Tasks;
using FenbeFen.Plugin.Notifications;
using Google.Android.Material.Snackbar;
using MvvmCross;
using MvvmCross.Platforms.Android;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.Presenters;
using Newtonsoft.Json.Linq;
using Stubs.Server;
using Xamarin.Essentials;
using Xunit;

namespace DranoRio.Tests.Core
{
    /// <summary>
    /// The app as the launcher starts it, once per test run: its own data and documents folders,
    /// the stub server as backend, BaseApplication and its OnCreate, the Setup, then the app start,
    /// with the presenter wrapped to record what is shown.
    /// </summary>
    public sealed class AppFixture : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "dranorio-tests-" + Guid.NewGuid().ToString("N"));

        public AppFixture()
        {
            var root = _root;
            // MyDocuments, where the offline data lives, is HOME/Documents when that folder exists.
            Directory.CreateDirectory(Path.Combine(root, "Documents"));
            Environment.SetEnvironmentVariable("HOME", root);
            Environment.SetEnvironmentVariable(FileSystem.DataDirectoryVariable, Path.Combine(root, "data"));

            Server = new StubServer();
            CrossSettings.Current.Set(BaseService.BASE_URL_KEY, Server.Start());
            CrossSettings.Current.Set(App.MATOMO_URL_KEY, Server.BaseUrl);
            CrossSettings.Current.Set(DirectionRequestTask.DIRECTIONS_URL_KEY, Server.DirectionsUrl);

            var application = new BaseApplication(IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
            application.OnCreate();
            var setup = MvxAndroidSetupSingleton.EnsureSingletonAvailable(application);
            setup.EnsureInitialized();
            Views = new ViewRecorder((Droid.Presenter.ViewPresenter)Mvx.IoCProvider.Resolve<IMvxViewPresenter>());
            Mvx.IoCProvider.RegisterSingleton<IMvxViewPresenter>(Views);
            Task.Run(() => setup.RunAppStartAsync()).Wait();
        }

        public StubServer Server { get; }

        public ViewRecorder Views { get; }

        public Activity TopActivity => Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>().Activity;

        /// <summary>
        /// The title of the banner shown on the activity on top, or null: the notifications plugin
        /// shows it as a Snackbar in the activity's content view.
        /// </summary>
        public string Banner()
        {
            var content = (ViewGroup)TopActivity.FindViewById(Android.Resource.Id.Content);
            var banner = Enumerable.Range(0, content.ChildCount).Select(content.GetChildAt).OfType<Snackbar.SnackbarLayout>().LastOrDefault();
            return ((TextView)banner?.GetChildAt(0))?.Text.Split('\n')[0];
        }

        /// <summary>
        /// What the program prints while the action runs (the dialogs shown, the intents started),
        /// with the lines of <paramref name="input"/> as the user's answers.
        /// </summary>
        public async Task<string> Output(Func<Task> action, string input = "")
        {
            var (screen, printed) = (Console.Out, new StringWriter());
            Console.SetOut(printed);
            Console.SetIn(new StringReader(input));
            try
            {
                await action();
            }
            finally
            {
                Console.SetOut(screen);
            }
            return printed.ToString();
        }

        /// <summary>
        /// Closes the banner shown, so that a banner read later is a new one.
        /// </summary>
        public void DismissBanner() => Mvx.IoCProvider.Resolve<INotificationService>().Dismiss();

        /// <summary>
        /// As if the app had never stored these settings (the app itself never removes one).
        /// </summary>
        public void ForgetSettings(params string[] keys)
        {
            var file = Path.Combine(FileSystem.AppDataDirectory, "settings.json");
            var settings = JObject.Parse(File.ReadAllText(file));
            foreach (var key in keys)
            {
                settings.Remove(key);
            }
            File.WriteAllText(file, settings.ToString());
        }

        public void Dispose()
        {
            Server.Dispose();
            Directory.Delete(_root, true);
        }
    }

    [CollectionDefinition("App")]
    public class AppCollection : ICollectionFixture<AppFixture>
    {
    }
}
