/*
 * Registers shared services and repeating background jobs in Shiny's service collection. The
 * storage, resolver, availability, download, remote and branding services are singletons, so each
 * is built once in this container and shared by the jobs that ask for it. Five jobs follow: an
 * hourly branding refresh, an hourly update flag for walks and one for brandings, and a two-hourly
 * offline data refresh for walks and one for brandings. Every job waits for a battery that is not
 * low.
 */
using Acr.Settings;
using Acr.UserDialogs;
using DranoRio.Enumeration.Attributes;
using DranoRio.Enumeration.Extensions;
using DranoRio.Framework.Dependency;
using DranoRio.Jobs;
using DranoRio.Services.Implementations;
using DranoRio.Services.Implementations.Offline;
using DranoRio.Services.Implementations.Remote;
using DranoRio.Services.Interfaces;
using DranoRio.Services.Interfaces.Offline;
using DranoRio.Services.Interfaces.Remote;
using Microsoft.Extensions.DependencyInjection;
using MvvmCross.Logging;
using MvvmCross.Plugin.Messenger;
using Shiny;
using Shiny.Jobs;
using System;

namespace DranoRio
{
    public class Startup : ShinyStartup
    {
        public override void ConfigureServices(IServiceCollection services)
        {
            services.AddSingleton<ISettings>(CrossSettings.Current);
            services.AddSingleton<IUserDialogs>(UserDialogs.Instance);

            // Services built by this container that ask for IMvxLog get the dummy logger.
            services.AddSingleton<IMvxLog, MvxDummyLog>();
            services.AddSingleton<IMvxMessenger, MvxMessengerHub>();

            services.AddSingleton<IOfflineStorageService, OfflineStorageService>();
            services.AddSingleton<IOfflineResolverService, OfflineResolverService>();
            services.AddSingleton<IOfflineAvaibilityService, OfflineAvaibilityService>();
            services.AddSingleton<IOfflineService, OfflineService>();
            services.AddSingleton<IFileStorageService, FileStorageService>();
            services.AddSingleton<IListStorageService, ListStorageService>();
            services.AddSingleton<IDownloadService, DownloadService>();
            services.AddSingleton<IRemoteService, RemoteService>();
            services.AddSingleton<IBrandingService, BrandingService>();
            
            // Repeats hourly; charging is not required, but some internet connection is.
            var refreshBranding = new JobInfo(typeof(RefreshBrandingJob), nameof(RefreshBrandingJob))
            {
                BatteryNotLow = true,
                DeviceCharging = false,
                RequiredInternetAccess = InternetAccess.Any,
                PeriodicTime = TimeSpan.FromHours(1),
                Repeat = true
            };
            // Uses the same job type as the brandings flagger below; the separate identifier and
            // the storage parameter are what tell the two runs apart.
            var refreshOfflineWalks = new JobInfo(typeof(FlagOfflineUpdatesJob), "FlagOfflineUpdatesForWalks")
            {
                BatteryNotLow = true,
                DeviceCharging = false,
                RequiredInternetAccess = InternetAccess.Any,
                PeriodicTime = TimeSpan.FromHours(1),
                Repeat = true,
                Parameters = { { "storage", Enums.Storage.WALKS } }
            };
            var refreshOfflineBranding = new JobInfo(typeof(FlagOfflineUpdatesJob), "FlagOfflineUpdatesForBrandings")
            {
                BatteryNotLow = true,
                DeviceCharging = false,
                RequiredInternetAccess = InternetAccess.Any,
                PeriodicTime = TimeSpan.FromHours(1),
                Repeat = true,
                Parameters = { { "storage", Enums.Storage.BRANDINGS } }
            };

            // The download-mode preference is stored as a string holding the enum's integer value,
            // and the WLAN value is the default when nothing is stored. A stored string that is
            // not a number makes int.Parse throw during startup. The mode is read once here, so
            // changing the preference later affects these jobs only when services are configured
            // again.
            Enums.OfflineDownloadMode mode = (Enums.OfflineDownloadMode)int.Parse(CrossSettings.Current.Get<string>(
                Enums.Preference.OFFLINE_DOWNLOAD_MODE.GetAttribute<SettingAttribute>().StorageKey, 
                ((int)Enums.OfflineDownloadMode.WLAN).ToString()));
            var updateOfflineWalks = new JobInfo(typeof(RefreshOfflineDataJob), "UpdateOfflineWalks")
            {
                BatteryNotLow = true,
                DeviceCharging = false,
                RequiredInternetAccess = mode == Enums.OfflineDownloadMode.WLAN
                    ? InternetAccess.Unmetered
                    : InternetAccess.Any,
                PeriodicTime = TimeSpan.FromHours(2),
                Repeat = true,
                Parameters = { { "storage", Enums.Storage.WALKS } }
            };
            // Same settings as the walk refresh; only the identifier and the storage parameter
            // differ.
            var updateOfflineBrandings = new JobInfo(typeof(RefreshOfflineDataJob), "UpdateOfflineBrandings")
            {
                BatteryNotLow = true,
                DeviceCharging = false,
                RequiredInternetAccess = mode == Enums.OfflineDownloadMode.WLAN
                    ? InternetAccess.Unmetered
                    : InternetAccess.Any,
                PeriodicTime = TimeSpan.FromHours(2),
                Repeat = true,
                Parameters = { { "storage", Enums.Storage.BRANDINGS } }
            };

            // The two update jobs take the connection rule that was fixed by the mode read above.
            services.RegisterJob(refreshBranding);
            services.RegisterJob(refreshOfflineWalks);
            services.RegisterJob(refreshOfflineBranding);
            services.RegisterJob(updateOfflineWalks);
            services.RegisterJob(updateOfflineBrandings);
        }
    }
}
