// Stands in for MvvmCross's messenger plugin: registers one shared messenger.
using MvvmCross.Plugin;

namespace MvvmCross.Plugin.Messenger
{
    [MvxPlugin]
    public class Plugin : IMvxPlugin
    {
        public void Load() => Mvx.IoCProvider.RegisterSingleton<IMvxMessenger>(() => new MvxMessengerHub());
    }
}
