using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Acr.Settings;
using DranoRio.Framework.Navigation.Parameters;
using DranoRio.Services.Interfaces.Remote;
using DranoRio.Tests.Core;
using DranoRio.ViewModels.Search;
using DranoRio.ViewModels.WalkView;
using FenbeFen.Plugin.Matomo;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Location;
using MvvmCross.ViewModels;

namespace DranoRio.Tests.Jobs
{
    /// <summary>
    /// Starts a walk as the preview does; sets the device position; reads the tracking hits the
    /// server recorded.
    /// </summary>
    public static class WalkRun
    {
        public static async Task<FragmentViewModel> StartAsync(AppFixture app, int walkId, string locale = "de", int? stationId = null, int? brandingId = null)
        {
            // An earlier walk is left, which closes its views, so that they are found shown no more.
            foreach (var earlier in app.Views.Shown.OfType<FragmentViewModel>().ToList())
            {
                await app.Views.Close(earlier);
            }
            lock (app.Views.Shown)
            {
                app.Views.Shown.RemoveAll(vm => vm.GetType().Namespace.StartsWith("DranoRio.ViewModels.WalkView"));
            }
            var walk = await Mvx.IoCProvider.Resolve<IRemoteService>().GetWalkByID(walkId, locale, true, brandingId);
            await Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<FragmentViewModel, WalkStartParameters>(
                new WalkStartParameters(walk, walk.Navigation.GetStationById(stationId ?? 0), true));
            return Shown<FragmentViewModel>(app);
        }

        public static T Shown<T>(AppFixture app) where T : IMvxViewModel => app.Views.Shown.OfType<T>().LastOrDefault();

        /// <summary>The start screen's map search with no branding, at a position near walk 12.</summary>
        public static async Task<MapSearchViewModel> OpenMapAsync(AppFixture app)
        {
            await Mvx.IoCProvider.Resolve<IBrandingService>().StoreDefault();
            MoveTo("51.05,13.74");
            var since = app.Views.Shown.Count;
            await (await app.Views.StartScreen()).NavigateMapSearchCommand.ExecuteAsync();
            return await app.Views.WaitFor<MapSearchViewModel>(since);
        }

        public static void MoveTo(string position) => CrossSettings.Current.Set(MvxSettingsLocationWatcher.PositionKey, position);

        /// <summary>Waits until the condition holds, as work after an await or a delay runs on.</summary>
        public static async Task Until(Func<bool> condition)
        {
            for (var i = 0; i < 200 && !condition(); i++)
            {
                await Task.Delay(50);
            }
            if (!condition())
            {
                throw new TimeoutException();
            }
        }

        /// <summary>Dispatches the tracker and waits for a hit that holds the text.</summary>
        public static async Task<string> HitAsync(AppFixture app, string text)
        {
            Mvx.IoCProvider.Resolve<IMatomo>().Dispatch();
            string hit = null;
            await Until(() => (hit = File.Exists(app.Server.HitsFile) ? File.ReadAllLines(app.Server.HitsFile).LastOrDefault(l => l.Contains(text)) : null) != null);
            return hit;
        }
    }
}
