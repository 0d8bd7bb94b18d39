/*
 * When MvvmCross loads this plugin, it registers one shared GeoLocator as IGeoLocator.
 */
using MvvmCross;
using MvvmCross.Plugin;

namespace FenbeFen.Plugin.GeoLocator.Droid
{
    [MvxPlugin]
    public class Plugin : IMvxPlugin
    {
        public void Load()
        {
            Mvx.IoCProvider.RegisterSingleton<IGeoLocator>(() => new GeoLocator());
        }
    }
}
