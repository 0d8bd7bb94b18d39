/*
 * Runs the branding-refresh job and the flag and update jobs for offline walks by their registered
 * names through Shiny's job manager, then inspects stored brandings and offline files. Each test
 * seeds state first, either a stale stored branding or walk 16 in German stored offline, and the
 * branding tests put the default branding back afterwards. The jobs read and write the same
 * settings and offline storage the app uses, so these tests depend on what earlier tests leave
 * there.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Acr.Settings;
using DranoRio.Framework.Messages;
using DranoRio.Services.Interfaces.Offline;
using DranoRio.Services.Interfaces.Remote;
using DranoRio.Tests.Core;
using MvvmCross.Plugin.Messenger;
using Shiny;
using Shiny.Jobs;
using Xunit;

namespace DranoRio.Tests.Jobs
{
    /// <summary>J19-J21: the background jobs, run by name through Shiny as Startup registers them.</summary>
    [Collection("App")]
    public class BackgroundJobTests
    {
        public BackgroundJobTests(AppFixture app)
        {
        }

        /// <summary>The stored current branding was fetched before the server's last change.</summary>
        [Theory]
        [InlineData(5, 5, "Stadt Musterhausen, Marktplatz 1, 12345 Musterhausen")]
        [InlineData(8, 0, "")]
        public async Task The_branding_refresh_stores_the_changed_branding_and_announces_it(int stored, int current, string legalNotice)
        {
            var brandings = ShinyHost.Resolve<IBrandingService>();
            // A fetch time in 2020 makes the stored branding older than the server's change, so
            // the job has to fetch it again.
            var stale = new Models.Entities.Account.Branding(new Models.Entities.Account.Profile(stored, "Alt"), false) { LegalNotice = "alt", LastFetchedAt = new DateTime(2020, 1, 1) };
            CrossSettings.Current.Set("__branding", stale);
            BrandingChangedMessage announced = null;
            // The messenger callback records the announced branding; the token unsubscribes when
            // the method ends.
            using var token = ShinyHost.Resolve<IMvxMessenger>().Subscribe<BrandingChangedMessage>(m => announced = m);

            try
            {
                await ShinyHost.Resolve<IJobManager>().Run("RefreshBrandingJob");

                // Stored uid 5 stays 5 and gains the server's legal notice; stored uid 8 comes
                // back as uid 0 with an empty notice.
                Assert.Equal(current, brandings.Current.Profile.Uid);
                Assert.Equal(legalNotice, brandings.Current.LegalNotice);
                Assert.Equal(current, announced.Branding.Profile.Uid);
            }
            finally
            {
                await brandings.StoreDefault();
            }
        }

        [Fact]
        public async Task The_refresh_job_downloads_the_flagged_walks_again()
        {
            var storage = ShinyHost.Resolve<IOfflineStorageService>();
            var resolver = ShinyHost.Resolve<IOfflineResolverService>();
            await storage.RemoveAllAsync();
            await storage.StoreAsync(16, "de");
            var data = resolver.LocalFilePath(DranoRio.Enumeration.Enums.Storage.WALKS, 16, "de", true);
            // Changing the title and backdating the file to 2000 makes the local copy both
            // different from and older than the server's.
            File.WriteAllText(data, File.ReadAllText(data).Replace("Parkspaziergang", "Alt"));
            File.SetLastWriteTimeUtc(data, new DateTime(2000, 1, 1));

            // The flag job only marks walk 16, and the update job downloads it and clears the
            // mark, so they must run in this order.
            await ShinyHost.Resolve<IJobManager>().Run("FlagOfflineUpdatesForWalks");
            Assert.True(ShinyHost.Resolve<IOfflineAvaibilityService>().IsUpdateAvailable(16, "de"));
            await ShinyHost.Resolve<IJobManager>().Run("UpdateOfflineWalks");

            Assert.False(ShinyHost.Resolve<IOfflineAvaibilityService>().IsUpdateAvailable(16, "de"));
            var walk = await ShinyHost.Resolve<IOfflineService>().LoadWalkAsync(16, "de", true);
            Assert.Equal("Parkspaziergang", walk.Translation.Title);
            Assert.Single(walk.Stations);
        }

        /// <summary>
        /// The default branding has nothing to refresh, and walks that are current are neither
        /// flagged nor downloaded.
        /// </summary>
        [Fact]
        public async Task Jobs_that_find_nothing_to_do_change_nothing()
        {
            var storage = ShinyHost.Resolve<IOfflineStorageService>();
            await ShinyHost.Resolve<IBrandingService>().StoreDefault();
            await storage.RemoveAllAsync();
            await storage.StoreAsync(16, "de");
            var data = ShinyHost.Resolve<IOfflineResolverService>().LocalFilePath(DranoRio.Enumeration.Enums.Storage.WALKS, 16, "de", true);
            // The write time is read before the jobs, so an equal time afterwards shows nothing
            // rewrote the file.
            var written = File.GetLastWriteTimeUtc(data);

            foreach (var job in new[] { "RefreshBrandingJob", "FlagOfflineUpdatesForWalks", "UpdateOfflineWalks" })
            {
                await ShinyHost.Resolve<IJobManager>().Run(job);
            }

            Assert.True(ShinyHost.Resolve<IBrandingService>().Current.IsDefault);
            Assert.False(ShinyHost.Resolve<IOfflineAvaibilityService>().IsUpdateAvailable(16, "de"));
            Assert.Equal(written, File.GetLastWriteTimeUtc(data));
        }
    }
}
