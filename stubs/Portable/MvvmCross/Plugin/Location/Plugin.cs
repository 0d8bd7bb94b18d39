// Stands in for MvvmCross's Location plugin: registers the device's watcher.
using MvvmCross.Plugin;

namespace MvvmCross.Plugin.Location
{
    [MvxPlugin]
    public class Plugin : IMvxPlugin
    {
        public void Load() => Mvx.IoCProvider.RegisterSingleton<IMvxLocationWatcher>(() => new MvxSettingsLocationWatcher());
    }
}
