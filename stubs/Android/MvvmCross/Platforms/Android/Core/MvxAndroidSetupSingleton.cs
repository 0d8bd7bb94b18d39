// Stands in for MvvmCross's holder of the one Android setup. The application names the setup type;
// the launcher activity (or whoever starts the app) initializes it once and runs the app start.
using System;
using System.Threading.Tasks;
using global::Android.Content;
using MvvmCross.Core;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Core
{
    /// <summary>
    /// Keeps one setup of the registered type, made on first request, dropped when another type
    /// registers; EnsureInitialized runs Initialize every call, unlike MvvmCross, which initializes
    /// once.
    /// </summary>
    public class MvxAndroidSetupSingleton
    {
        private static readonly object Lock = new object();
        private static Type _setupType;
        private static MvxAndroidSetupSingleton _instance;

        private MvxAndroidSetupSingleton(MvxSetup setup)
        {
            Setup = setup;
        }

        public MvxSetup Setup { get; }

        public static void RegisterSetupType<TSetup>() where TSetup : MvxSetup, new()
        {
            lock (Lock)
            {
                if (_setupType != typeof(TSetup))
                {
                    _setupType = typeof(TSetup);
                    _instance = null;
                }
            }
        }

        public static MvxAndroidSetupSingleton EnsureSingletonAvailable(Context applicationContext)
        {
            lock (Lock)
            {
                if (_setupType == null)
                {
                    throw new InvalidOperationException("No setup type is registered; the application registers it.");
                }
                return _instance ??= new MvxAndroidSetupSingleton((MvxSetup)Activator.CreateInstance(_setupType));
            }
        }

        public void EnsureInitialized()
        {
            Setup.Initialize();
        }

        public Task RunAppStartAsync(object hint = null)
        {
            return Mvx.IoCProvider.Resolve<IMvxAppStart>().StartAsync(hint);
        }
    }
}
