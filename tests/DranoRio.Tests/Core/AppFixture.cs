using System;
using System.IO;
using Acr.Settings;
using DranoRio.Services.Implementations.Remote;
using FenbeFen.Plugin.Directions.Droid.Tasks;
using Newtonsoft.Json.Linq;
using Stubs.Server;
using Xamarin.Essentials;
using Xunit;

namespace DranoRio.Tests.Core
{
    /// <summary>
    /// The app as the launcher starts it, once per test run: its own data and documents folders,
    /// the stub server as backend, and the setup sequence run.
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

            Setup = new TestSetup();
            Setup.Initialize();
        }

        public StubServer Server { get; }

        public TestSetup Setup { get; }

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
