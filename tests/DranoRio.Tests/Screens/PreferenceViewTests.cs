/*
 * Checks that the settings screen reacts to the stored offline download mode only while it is
 * resumed. The test writes the mode under its storage key through CrossSettings and resumes a
 * PreferenceView bound to a view model built by the container. It then polls the Shiny job manager
 * until both offline jobs report the expected internet access. After OnPause it writes the mode
 * back and expects the walk job not to follow. The helper Until does all the polling, with a
 * different time limit for each check.
 */
using System;
using System.Threading.Tasks;
using Acr.Settings;
using DranoRio.Droid.Views.Preferences.Fragments;
using DranoRio.Enumeration.Attributes;
using DranoRio.Enumeration.Enums;
using DranoRio.Enumeration.Extensions;
using DranoRio.Tests.Core;
using DranoRio.ViewModels.Preferences.Fragments;
using MvvmCross;
using Shiny;
using Shiny.Jobs;
using Xunit;

namespace DranoRio.Tests.Screens
{
    /// <summary>
    /// The "App" collection gives every test class in it the same AppFixture; this constructor
    /// takes the fixture only to join that collection.
    /// </summary>
    [Collection("App")]
    public class PreferenceViewTests
    {
        public PreferenceViewTests(AppFixture app)
        {
        }

        /// <summary>
        /// The download mode chosen in the settings screen decides the network the offline jobs
        /// may use; once the screen is paused, changes no longer reach its view model.
        /// </summary>
        [Fact]
        public async Task A_download_mode_chosen_in_the_settings_reschedules_the_offline_jobs()
        {
            // The key is read from the SettingAttribute on the preference, so the test writes
            // under the key declared for that preference.
            var key = Preference.OFFLINE_DOWNLOAD_MODE.GetAttribute<SettingAttribute>().StorageKey;
            // Starting from WLAN makes the later write of ALWAYS a real change.
            CrossSettings.Current.Set(key, ((int)OfflineDownloadMode.WLAN).ToString());
            var jobs = ShinyHost.Resolve<IJobManager>();
            var view = new PreferenceView { ViewModel = Mvx.IoCProvider.IoCConstruct<PreferenceViewModel>() };

            view.OnResume();
            CrossSettings.Current.Set(key, ((int)OfflineDownloadMode.ALWAYS).ToString());
            // ALWAYS must appear as InternetAccess.Any on both jobs; with the default limit, Until
            // tries every 50 ms for up to 5000 ms.
            Assert.True(await Until(async () => (await jobs.GetJob("UpdateOfflineWalks")).RequiredInternetAccess == InternetAccess.Any
                && (await jobs.GetJob("UpdateOfflineBrandings")).RequiredInternetAccess == InternetAccess.Any));

            view.OnPause();
            CrossSettings.Current.Set(key, ((int)OfflineDownloadMode.WLAN).ToString());
            // With a 500 ms limit the condition is tried 10 times (waited 0, 50, ... 450) before
            // Until gives false.
            Assert.False(await Until(async () => (await jobs.GetJob("UpdateOfflineWalks")).RequiredInternetAccess == InternetAccess.Unmetered, 500));
        }

        /// <summary>
        /// Returns true on the first try whose condition holds, otherwise false once the summed
        /// delays reach the limit; time spent inside the condition is not counted.
        /// </summary>
        private static async Task<bool> Until(Func<Task<bool>> condition, int milliseconds = 5000)
        {
            for (var waited = 0; waited < milliseconds; waited += 50)
            {
                if (await condition())
                {
                    return true;
                }
                await Task.Delay(50);
            }
            return false;
        }
    }
}
