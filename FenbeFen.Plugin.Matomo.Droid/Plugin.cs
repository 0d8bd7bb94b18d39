/*
 * Registers one lazily created Android analytics tracker as the IMatomo singleton in the MvvmCross
 * container when the plugin loads.
 */
namespace FenbeFen.Plugin.Matomo.Droid
{
    using MvvmCross;
    using MvvmCross.Plugin;

    [MvxPlugin]
    public class Plugin : IMvxPlugin
    {
        public void Load()
        {
            Mvx.IoCProvider.RegisterSingleton<IMatomo>(() => new Analytics());
        }
    }
}
