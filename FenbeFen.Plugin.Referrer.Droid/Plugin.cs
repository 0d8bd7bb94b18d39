/*
 * Registers one shared Android install referrer reader for IReferrer when MvvmCross loads this
 * plugin.
 */
using MvvmCross.Plugin;
using MvvmCross;

namespace FenbeFen.Plugin.Referrer.Droid
{
    [MvxPlugin]
    public class Plugin : IMvxPlugin
    {
        public void Load()
        {
            Mvx.IoCProvider.RegisterSingleton<IReferrer>(() => new Referrer());
        }
    }
}
