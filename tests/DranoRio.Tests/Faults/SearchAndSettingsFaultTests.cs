using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Acr.Settings;
using DranoRio.Enumeration.Attributes;
using DranoRio.Enumeration.Enums;
using DranoRio.Enumeration.Extensions;
using DranoRio.Services.Implementations;
using DranoRio.Services.Interfaces.Remote;
using DranoRio.Tests.Core;
using DranoRio.Utils.Exceptions.HttpRequest;
using DranoRio.ViewModels.Preferences.Fragments;
using MvvmCross;
using Shiny;
using Shiny.Jobs;
using Xunit;
using static DranoRio.Tests.Jobs.WalkRun;

namespace DranoRio.Tests.Faults
{
    /// <summary>Faults in the walk list and map search, the scanned-link timeouts and the download mode setting.</summary>
    [Collection("App")]
    public class SearchAndSettingsFaultTests
    {
        private readonly AppFixture _app;

        public SearchAndSettingsFaultTests(AppFixture app)
        {
            _app = app;
        }

        /// <summary>84 km from the start, where walk 16 is within the 25 km radius and walk 12 is not.</summary>
        [Fact]
        public async Task The_map_loads_the_walks_again_once_the_user_has_moved_on()
        {
            var map = await OpenMapAsync(_app);
            try
            {
                await Until(() => map.Walks.Select(w => w.Uid).SequenceEqual(new[] { 12 }));

                MoveTo("51.30,12.60");

                await Until(() => map.Walks.Select(w => w.Uid).SequenceEqual(new[] { 16 }));
            }
            finally
            {
                await map.CloseCommand.ExecuteAsync();
            }
        }

        [Fact]
        public async Task A_failed_walk_list_request_raises_its_failure()
        {
            var failure = await Assert.ThrowsAsync<HttpResponseException>(() =>
                Mvx.IoCProvider.Resolve<IRemoteService>().GetWalks(new Dictionary<string, object> { ["page"] = 0 }));

            Assert.Equal(HttpStatusCode.BadRequest, failure.StatusCode);
        }

        /// <summary>
        /// Time zones stand in for the clock: a link blocked for an hour in one where it is 23
        /// o'clock is free again in one two hours ahead.
        /// </summary>
        [Fact]
        public void A_link_blocked_before_midnight_is_free_again_after_its_timeout()
        {
            var meta = new MetaService(null);
            var hour = DateTime.UtcNow.Hour;
            var offset = hour <= 11 ? -1 - hour : 23 - hour;
            var zone = Environment.GetEnvironmentVariable("TZ");
            try
            {
                UseZone(offset);
                meta.AddTimeout("dradenex://scan?walk=12", TimeSpan.FromHours(1));
                Assert.True(meta.IsTimedOut("dradenex://scan?walk=12"));

                UseZone(offset + 2);
                Assert.False(meta.IsTimedOut("dradenex://scan?walk=12"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("TZ", zone);
                TimeZoneInfo.ClearCachedData();
            }
        }

        /// <summary>With no mode stored, a change of the setting falls back to Wi-Fi only.</summary>
        [Fact]
        public async Task A_download_mode_change_with_no_stored_mode_limits_the_jobs_to_Wi_Fi()
        {
            var key = Preference.OFFLINE_DOWNLOAD_MODE.GetAttribute<SettingAttribute>().StorageKey;
            CrossSettings.Current.Set(key, ((int)OfflineDownloadMode.ALWAYS).ToString());
            var jobs = ShinyHost.Resolve<IJobManager>();
            _app.ForgetSettings(key);

            Mvx.IoCProvider.IoCConstruct<PreferenceViewModel>().PreferenceChanged(key);

            await Until(() => jobs.GetJob("UpdateOfflineWalks").Result.RequiredInternetAccess == InternetAccess.Unmetered
                && jobs.GetJob("UpdateOfflineBrandings").Result.RequiredInternetAccess == InternetAccess.Unmetered);
        }

        private static void UseZone(int hours)
        {
            Environment.SetEnvironmentVariable("TZ", hours == 0 ? "Etc/GMT" : $"Etc/GMT{(hours > 0 ? "-" : "+")}{Math.Abs(hours)}");
            TimeZoneInfo.ClearCachedData();
        }
    }
}
