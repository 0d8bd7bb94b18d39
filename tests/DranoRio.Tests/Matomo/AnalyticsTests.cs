/*
 * Checks that Analytics reads the "http.agent" system property for each hit. A hit tracked while
 * the property is null carries no ua. The next hit, tracked after the property is set, carries
 * that value. One Dispatch sends both hits, and they are read back in tracking order.
 */
using System;
using System.Web;
using FenbeFen.Plugin.Matomo.Droid;
using Java.Lang;
using Xunit;

namespace DranoRio.Tests.Matomo
{
    public class AnalyticsTests
    {
        [Fact]
        public void Hits_carry_the_device_user_agent_once_the_property_is_known()
        {
            using var listener = new HitListener();
            var analytics = new Analytics();
            analytics.Init(listener.Url, 1);

            JavaSystem.SetProperty("http.agent", null);
            analytics.TrackPage("Before", "/before");
            JavaSystem.SetProperty("http.agent", "Dalvik/2.1.0 (Linux; U; Android 10; Test)");
            analytics.TrackPage("After", "/after");
            analytics.Dispatch();

            Assert.Null(UserAgent(listener.Next()));
            Assert.Equal("Dalvik/2.1.0 (Linux; U; Android 10; Test)", UserAgent(listener.Next()));
        }

        /// <summary>
        /// Fails the test if no hit arrived; otherwise returns the hit's ua query value, or null
        /// when the hit has none.
        /// </summary>
        private static string UserAgent(Uri hit)
        {
            Assert.NotNull(hit);
            return HttpUtility.ParseQueryString(hit.Query)["ua"];
        }
    }
}
