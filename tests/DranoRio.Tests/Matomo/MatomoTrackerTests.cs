/*
 * Tests BaseTracker through TestTracker against a local HitListener. Hits are held until Dispatch
 * and sent in the order they were tracked. Each hit takes the dimensions set at the moment it was
 * tracked. A failed hit goes back into the queue ahead of the ones after it, to be sent by a later
 * Dispatch.
 */
using System;
using System.Collections.Specialized;
using System.Web;
using Xunit;

namespace DranoRio.Tests.Matomo
{
    public class MatomoTrackerTests
    {
        /// <summary>
        /// Every hit must reach the /matomo.php path. The helper returns its query values so each
        /// test can compare single parameters.
        /// </summary>
        private static NameValueCollection Query(Uri hit)
        {
            Assert.NotNull(hit);
            Assert.Equal("/matomo.php", hit.AbsolutePath);
            return HttpUtility.ParseQueryString(hit.Query);
        }

        [Fact]
        public void Dispatch_sends_pages_and_events_with_the_dimensions_set_when_each_was_tracked()
        {
            using var listener = new HitListener();
            var tracker = new TestTracker();
            tracker.Init(listener.Url + "/", 7);
            tracker.UpdateDimension(1, "42");
            tracker.UpdateDimension(2, "old-town walk");
            tracker.TrackPage("Start", "/start");
            // Clearing dimension 2 after the page keeps it on the page hit but leaves it off both
            // events, while dimension 1 stays on all three.
            tracker.ClearDimension(2);
            tracker.TrackEvent("Walk", "Start", "Old Town", 5);
            tracker.TrackEvent("Email", "Report");

            // Nothing may arrive before Dispatch, even after waiting.
            Assert.Null(listener.Next(300));
            tracker.Dispatch();

            var page = Query(listener.Next());
            var evt = Query(listener.Next());
            var bare = Query(listener.Next());
            foreach (var hit in new[] { page, evt, bare })
            {
                Assert.Equal("7", hit["idsite"]);
                Assert.Equal("1", hit["rec"]);
                Assert.Equal("TestAgent/1.0 (Linux)", hit["ua"]);
                Assert.Equal("42", hit["dimension1"]);
                // All three hits carry the same _id as the page hit.
                Assert.Equal(page["_id"], hit["_id"]);
            }

            Assert.Equal(new[] { "Start", "/start", "old-town walk" }, new[] { page["action_name"], page["url"], page["dimension2"] });
            Assert.Null(page["e_c"]);
            Assert.Equal(new[] { "Walk", "Start", "Old Town", "5" }, new[] { evt["e_c"], evt["e_a"], evt["e_n"], evt["e_v"] });
            Assert.Null(evt["dimension2"]);
            Assert.Null(evt["action_name"]);
            // An event tracked with only a category and an action sends no name or value
            // parameters.
            Assert.Equal(new[] { "Email", "Report", null, null }, new[] { bare["e_c"], bare["e_a"], bare["e_n"], bare["e_v"] });
        }

        [Fact]
        public void A_failed_hit_and_those_after_it_stay_queued_for_the_next_Dispatch()
        {
            using var listener = new HitListener(500);
            var tracker = new TestTracker();
            tracker.Init(listener.Url, 1);
            tracker.TrackPage("A", "/a");
            tracker.TrackPage("B", "/b");

            tracker.Dispatch();
            // The first Dispatch sends only A. B must not be sent yet; it stays queued behind the
            // failed hit.
            Assert.Equal("A", Query(listener.Next())["action_name"]);

            // The failed hit is put back once its answer has arrived, so Dispatch is repeated until it comes.
            Uri again = null;
            // Dispatch is tried up to 50 times so the test ends. If A never comes back, again
            // stays null and Query's NotNull check fails.
            for (int i = 0; i < 50 && again == null; i++)
            {
                tracker.Dispatch();
                again = listener.Next(200);
            }

            Assert.Equal("A", Query(again)["action_name"]);
            Assert.Equal("B", Query(listener.Next())["action_name"]);
            // After A and B, no further hit may arrive, so each was sent once more and no more.
            Assert.Null(listener.Next(300));
        }
    }
}
