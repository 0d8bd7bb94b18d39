/*
 * Runs the offline flag jobs through the shared app's job manager and reads back which stored item
 * is marked as having an update. Each run first stores walk 12 in German and branding 5 and makes
 * the walk file old, so both rows start from the same state.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using DranoRio.Services.Interfaces.Offline;
using Shiny;
using Shiny.Jobs;
using Xunit;

namespace DranoRio.Tests.Core
{
    [Collection("App")]
    public class JobTests
    {
        private readonly AppFixture _app;

        public JobTests(AppFixture app)
        {
            _app = app;
        }

        /// <summary>
        /// Walk 12 (de) and branding 5 are stored, both older than the server's data; the job
        /// flags only the kind its "storage" parameter names.
        /// </summary>
        [Theory]
        [InlineData("FlagOfflineUpdatesForWalks", true, false)]
        [InlineData("FlagOfflineUpdatesForBrandings", false, true)]
        public async Task The_flag_job_flags_the_storage_its_parameter_names(string job, bool walkFlagged, bool brandingFlagged)
        {
            var storage = ShinyHost.Resolve<IOfflineStorageService>();
            var resolver = ShinyHost.Resolve<IOfflineResolverService>();

            // Clears what earlier tests stored, so only walk 12 and branding 5 can be flagged.
            await storage.RemoveAllAsync();
            await storage.StoreAsync(12, "de");
            Assert.True(await storage.UpdateBrandingAsync(5));
            File.SetLastWriteTimeUtc(resolver.LocalFilePath(DranoRio.Enumeration.Enums.Storage.WALKS, 12, "de", true), new DateTime(2000, 1, 1));

            // The job is run by its name, so each row picks one of the two jobs.
            await ShinyHost.Resolve<IJobManager>().Run(job);

            var availability = ShinyHost.Resolve<IOfflineAvaibilityService>();
            Assert.Equal(walkFlagged, availability.IsUpdateAvailable(12, "de"));
            Assert.Equal(brandingFlagged, availability.IsBrandingUpdateAvailable(5));
        }
    }
}
