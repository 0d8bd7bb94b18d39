/*
 * Tests BaseNotificationService's Show and Dismiss rules through FakeNotificationService. It also
 * tests equality of the Android Notification built from a Snackbar, and the colour of each style.
 * A Show repeating the banner still on screen, with the same content hash and service, builds
 * nothing. Any other Show dismisses the shown banner and builds a new one. Dismiss closes the
 * shown banner only when the service, container or instance passed matches it.
 */
using Android.Widget;
using FenbeFen.Plugin.Notifications.Droid;
using FenbeFen.Plugin.Notifications.Enums;
using FenbeFen.Plugin.Notifications.Utilities;
using Google.Android.Material.Snackbar;
using Xunit;

namespace DranoRio.Tests.Notifications
{
    public class NotificationServiceTests
    {
        /// <summary>
        /// Rows: equal text is dropped; "AB"+null hashes like "A"+"B" and is dropped; a different
        /// subtitle replaces; the same text under another service replaces.
        /// </summary>
        [Theory]
        [InlineData("A", "B", "A", "B", Service.CUSTOM, false)]
        [InlineData("AB", null, "A", "B", Service.CUSTOM, false)]
        [InlineData("A", "B", "A", "C", Service.CUSTOM, true)]
        [InlineData("A", "B", "A", "B", Service.LOCATION, true)]
        public void Show_drops_a_repeat_of_the_shown_banner_and_replaces_any_other(string title, string subtitle, string nextTitle, string nextSubtitle, Service nextService, bool replaced)
        {
            var service = new FakeNotificationService();
            service.Show(title, subtitle);
            service.Show(nextTitle, nextSubtitle, service: nextService);

            // When replaced, two banners are built and the first is dismissed. In every row a
            // banner remains visible.
            Assert.Equal(replaced ? 2 : 1, service.Built.Count);
            Assert.Equal(replaced, service.Built[0].Dismissed);
            Assert.True(service.IsNotificationVisible);
        }

        [Fact]
        public void A_banner_closed_by_itself_is_no_repeat_and_a_null_banner_is_not_visible()
        {
            var service = new FakeNotificationService();
            service.Show("A");
            // Setting Shown to false acts as the banner closing itself. The next identical Show is
            // then no repeat, builds a second banner, and does not dismiss the closed one.
            service.Built[0].Shown = false;
            service.Show("A");

            Assert.Equal(2, service.Built.Count);
            Assert.False(service.Built[0].Dismissed);

            service.BuildNothing = true;
            // A null from BuildAndShow leaves no banner visible.
            service.Show("B");
            Assert.False(service.IsNotificationVisible);
        }

        [Theory]
        [InlineData(Service.LOCATION, true)]
        [InlineData(Service.ALL, true)]
        [InlineData(Service.CUSTOM, false)]
        public void Dismiss_by_service_closes_a_matching_banner_and_ALL_closes_any(Service dismissed, bool closed)
        {
            var service = new FakeNotificationService();
            service.Show("A", service: Service.LOCATION);
            // A banner shown for LOCATION is closed by LOCATION or ALL but not by CUSTOM.
            // Visibility must follow whether it was closed.
            service.Dismiss(dismissed);

            Assert.Equal(closed, service.Built[0].Dismissed);
            Assert.Equal(!closed, service.IsNotificationVisible);
        }

        [Theory]
        [InlineData(Container.VIEWMODEL, Container.VIEWMODEL, true)]
        [InlineData(Container.VIEWMODEL, Container.APPLICATION, false)]
        [InlineData(Container.APPLICATION, Container.VIEWMODEL, false)]
        public void Dismiss_by_container_closes_only_a_banner_in_that_container(Container shownIn, Container dismissed, bool closed)
        {
            var service = new FakeNotificationService();
            service.Show("A", container: shownIn);
            // Only a Dismiss naming the banner's own container closes it; either other pairing
            // leaves it open.
            service.Dismiss(dismissed);

            Assert.Equal(closed, service.Built[0].Dismissed);
        }

        [Fact]
        public void Dismiss_by_banner_closes_the_shown_banner_only_when_it_is_that_one()
        {
            var service = new FakeNotificationService();
            service.Show("A");
            // This banner has the same hash, service and container but is another instance.
            // Equality is by reference, so the shown banner must stay open.
            service.Dismiss(new FakeNotification("A".GetHashCode(), Service.CUSTOM, Container.VIEWMODEL));
            Assert.False(service.Built[0].Dismissed);

            service.Dismiss(service.Built[0]);
            Assert.True(service.Built[0].Dismissed);
            Assert.False(service.IsNotificationVisible);
        }

        [Fact]
        public void A_banner_equals_a_notification_made_of_its_own_snackbar_only()
        {
            var snackbar = Snackbar.Make(new FrameLayout(), new Java.Lang.String("A"), Snackbar.LengthIndefinite);

            // Two Notifications wrapping the same Snackbar are equal. A separate Snackbar with the
            // same text is not.
            Assert.True(new Notification(snackbar).IsEqual(new Notification(snackbar)));
            Assert.False(new Notification(snackbar).IsEqual(new Notification(Snackbar.Make(new FrameLayout(), new Java.Lang.String("A"), Snackbar.LengthIndefinite))));
        }

        [Theory]
        [InlineData(Styles.Error)]
        [InlineData(Styles.INFORMATION)]
        [InlineData(Styles.Success)]
        [InlineData(Styles.Warning)]
        [InlineData(Styles.Neutral)]
        public void Every_style_has_a_hex_colour(Styles style)
        {
            // Each style's colour must be '#' followed by six lowercase hex digits.
            Assert.Matches("^#[0-9a-f]{6}$", style.GetColorValue());
        }
    }
}
