/*
 * Navigates to the imprint screen and counts imprint page views in the test server's hits file.
 * The count must not change before the Matomo tracker dispatches and must rise by one after it
 * does.
 */
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using DranoRio.Tests.Core;
using DranoRio.ViewModels.Main;
using MvvmCross;
using MvvmCross.Navigation;
using Xunit;

namespace DranoRio.Tests.Jobs
{
    /// <summary>J22: page views wait in the tracker's queue and reach the Matomo server on Dispatch.</summary>
    [Collection("App")]
    public class AnalyticsJobTests
    {
        private readonly AppFixture _app;

        public AnalyticsJobTests(AppFixture app)
        {
            _app = app;
        }

        [Fact]
        public async Task A_tracked_view_reaches_the_server_on_dispatch_with_the_branding_dimension()
        {
            var sent = Imprints();
            await Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<ImprintViewModel>();

            // The pause gives an immediate send time to land, so an unchanged count shows the view
            // was queued.
            await Task.Delay(200);
            Assert.Equal(sent, Imprints());

            Mvx.IoCProvider.Resolve<FenbeFen.Plugin.Matomo.IMatomo>().Dispatch();
            await WalkRun.Until(() => Imprints() > sent);
            Assert.Contains("dimension1=0", File.ReadAllLines(_app.Server.HitsFile).Last(l => l.Contains("url=%2Fimprint")));
            Assert.Equal(sent + 1, Imprints());
        }

        /// <summary>
        /// No hits file yet means zero hits.
        /// </summary>
        private int Imprints() => File.Exists(_app.Server.HitsFile) ? File.ReadAllLines(_app.Server.HitsFile).Count(l => l.Contains("url=%2Fimprint")) : 0;
    }
}
