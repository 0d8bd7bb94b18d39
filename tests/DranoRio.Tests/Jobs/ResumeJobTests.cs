/*
 * Checks that a walk in progress can be rebuilt from its saved bundle by a fresh station pager,
 * after walk 12 is started in English at station 102.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using DranoRio.Tests.Core;
using DranoRio.ViewModels.WalkView;
using DranoRio.ViewModels.WalkView.Fragments;
using MvvmCross;
using MvvmCross.ViewModels;
using Xunit;

namespace DranoRio.Tests.Jobs
{
    /// <summary>J29: the walk in progress survives the process through the saved bundle.</summary>
    [Collection("App")]
    public class ResumeJobTests
    {
        private readonly AppFixture _app;

        public ResumeJobTests(AppFixture app)
        {
            _app = app;
        }

        [Fact]
        public async Task A_walk_saved_to_the_bundle_comes_back_after_the_process_is_killed()
        {
            // The saved file is deleted first, so the wait below sees only what this run writes.
            var saved = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "active-walk.txt");
            File.Delete(saved);
            var walk = await WalkRun.StartAsync(_app, 12, "en", 102);
            var bundle = new MvxBundle();

            walk.SaveState(bundle);
            // The file is written asynchronously after SaveState, so the test waits until it
            // exists and is non-empty.
            await WalkRun.Until(() => File.Exists(saved) && new FileInfo(saved).Length > 0);
            // The process ends: the walk held in memory is gone.
            walk.Walk = null;
            walk.Destination = null;
            // The pager is built by the container, not by navigation, so its walk can come only
            // from the bundle.
            var reloaded = (StationPagerViewModel)Mvx.IoCProvider.IoCConstruct(typeof(StationPagerViewModel));
            // ReloadState must come before Prepare, which then works from the reloaded state.
            reloaded.ReloadState(bundle);
            reloaded.Prepare();

            Assert.Equal("Old Town Walk", reloaded.Walk.Translation.Title);
            Assert.Equal(102, reloaded.CurrentViewedStation.Uid);
            // Walk 12 has three stations, and all come back.
            Assert.Equal(3, reloaded.Stations.Count);
        }
    }
}
