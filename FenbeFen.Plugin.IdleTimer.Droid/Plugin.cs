/*
 * Registers a single shared Android IdleTimer as the IIdleTimer service when MvvmCross loads this
 * plugin.
 */
using MvvmCross;
using MvvmCross.Plugin;

namespace FenbeFen.Plugin.IdleTimer.Droid
{
    [MvxPlugin]
    public class Plugin : IMvxPlugin
    {
        public void Load()
        {
            Mvx.IoCProvider.RegisterSingleton<IIdleTimer>(() => new IdleTimer());
        }
    }
}
