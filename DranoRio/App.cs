/*
 * Sets up the MvvmCross application: every creatable type whose name ends in Service is registered
 * under its interfaces as a lazily built singleton, then the settings, media, dialog and
 * resource-backed text provider instances are added. Analytics is started after that, and the app
 * opens on StartViewModel. The analytics steps resolve the tracker and branding service from the
 * container, so they must come after the registrations.
 */
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using DranoRio.ViewModels.Main;
using MediaManager;
using MonkeyCache.FileStore;
using DranoRio.Services.Interfaces.Remote;
using FenbeFen.Plugin.Matomo;

namespace DranoRio
{
    public class App : MvxApplication
    {
        /// <summary>
        /// Setting that holds the Matomo URL; without it the analytics address in the code is used.
        /// </summary>
        public const string MATOMO_URL_KEY = "__matomoUrl";

        public override void Initialize()
        {
            CreatableTypes()
                .EndingWith("Service")
                .AsInterfaces()
                .RegisterAsLazySingleton();

            Mvx.IoCProvider.RegisterSingleton(Acr.Settings.CrossSettings.Current);
            Mvx.IoCProvider.RegisterSingleton(CrossMediaManager.Current);
            Mvx.IoCProvider.RegisterSingleton(() => Acr.UserDialogs.UserDialogs.Instance);
            Mvx.IoCProvider.RegisterSingleton<MvvmCross.Localization.IMvxTextProvider>(new Localization.ResxTextProvider(Resources.Locale.Strings.ResourceManager));

            Barrel.ApplicationId = "DradeNex";

            var matomo = Mvx.IoCProvider.Resolve<IMatomo>();
            var branding = Mvx.IoCProvider.Resolve<IBrandingService>();

            matomo.Init(Acr.Settings.CrossSettings.Current.Get(MATOMO_URL_KEY, "https://analytics.example"), 1);
            // Init runs before the dimension is set. Current.Profile.Uid is read directly, so a
            // null current branding or profile throws here and stops initialization.
            matomo.UpdateDimension(1, branding.Current.Profile.Uid.ToString());

            RegisterAppStart<StartViewModel>();
        }
    }
}
