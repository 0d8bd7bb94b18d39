/*
 * Calls the app's remote services against the stub server through the shared fixture. Switching
 * the branding must change which walks are listed, and asking for a walk of another branding must
 * fail with a conflict that names that branding. Failed requests must give null, with a banner
 * only where notifications are not suppressed. All tests in the collection share one app, so each
 * test puts back the branding and base URL it changes.
 */
using System.Linq;
using System.Threading.Tasks;
using Acr.Settings;
using DranoRio.Services.Implementations.Remote;
using DranoRio.Services.Interfaces.Remote;
using DranoRio.Utils.Exceptions.HttpRequest;
using MvvmCross;
using Xunit;

namespace DranoRio.Tests.Core
{
    [Collection("App")]
    public class BaseServiceTests
    {
        private readonly AppFixture _app;

        public BaseServiceTests(AppFixture app)
        {
            _app = app;
        }

        private static IBrandingService Brandings => Mvx.IoCProvider.Resolve<IBrandingService>();

        /// <summary>
        /// The server lists other walks under branding 5 than without one, so a cached list must
        /// not be served across the switch.
        /// </summary>
        [Fact]
        public async Task A_cached_answer_is_kept_apart_per_branding()
        {
            var remote = Mvx.IoCProvider.Resolve<IRemoteService>();
            // The same fixed query is sent twice, so only the stored branding can keep the two
            // cached answers apart.
            var query = new System.Collections.Generic.Dictionary<string, object> { ["sorting"] = "id:asc" };

            // Starts from the default branding, whatever an earlier test stored.
            await Brandings.StoreDefault();
            var unbranded = (await remote.GetWalks(query)).Items.Select(w => w.Uid).ToList();
            Assert.True(await Brandings.Store(await Brandings.GetBrandingByProfile(5)));
            var branded = (await remote.GetWalks(query)).Items.Select(w => w.Uid).ToList();
            // Puts the default back for later tests in the collection.
            await Brandings.StoreDefault();

            Assert.DoesNotContain(14, unbranded);
            Assert.Contains(14, branded);
        }

        [Fact]
        public async Task A_conflict_names_the_branding_the_walk_belongs_to()
        {
            await Brandings.StoreDefault();

            // With the default branding stored, asking for walk 14 fails, and the exception
            // carries the id of the branding the walk belongs to.
            var conflict = await Assert.ThrowsAsync<HttpConflictException>(() => Mvx.IoCProvider.Resolve<IRemoteService>().GetWalkByID(14, "de"));

            Assert.Equal(5, conflict.BrandingId);
        }

        /// <summary>
        /// A 404 is an answer the service reads (no such branding). An unreachable server is a
        /// failure the user is told about, unless the service suppresses notifications.
        /// </summary>
        [Fact]
        public async Task Failed_requests_give_no_result_and_only_an_unsuppressed_server_failure_is_shown()
        {
            Assert.Null(await Brandings.GetBrandingByProfile(999));

            var baseUrl = CrossSettings.Current.Get<string>(BaseService.BASE_URL_KEY);
            // Points the services away from the stub server, so that their requests fail.
            CrossSettings.Current.Set(BaseService.BASE_URL_KEY, "http://127.0.0.1:9/");
            try
            {
                // The deferred-install lookup gives null and leaves no banner.
                Assert.Null(await Mvx.IoCProvider.Resolve<IDeferredInstallService>().MatchReferrer("an.museum"));
                Assert.Null(_app.Banner());

                Assert.Null(await Brandings.GetBrandings());
                Assert.NotNull(_app.Banner());
            }
            finally
            {
                // The URL is restored in finally, so a failed assert does not leave later tests
                // without the server.
                CrossSettings.Current.Set(BaseService.BASE_URL_KEY, baseUrl);
            }
        }
    }
}
