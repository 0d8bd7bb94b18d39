/*
 * Registers one shared RouteMaker as IRouteMaker when MvvmCross loads this plugin.
 */
using MvvmCross;
using MvvmCross.Plugin;

namespace FenbeFen.Plugin.Directions.Droid
{
    [MvxPlugin]
    public class Plugin : IMvxPlugin
    {
        public void Load() => 
            Mvx.IoCProvider.RegisterSingleton<IRouteMaker>(() => new RouteMaker());
    }
}
