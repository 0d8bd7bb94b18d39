/*
 * These tests cover the start screen's menu and the mail screen against the fixture's local
 * server. Sent mails are checked as files the server writes to its mail folder. Snackbars and
 * activity starts are checked in the console output captured by _app.Output, and tracking hits
 * through WalkRun.HitAsync. Menu opens the submenu. Email opens the mail screen from the menu for
 * support, or by navigation with MailParameters for the walk's mail types, and returns that
 * navigation's result task. Tests that switch the branding or the network restore them in finally.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using DranoRio.Enumeration.Enums;
using DranoRio.Framework.Navigation.Parameters;
using DranoRio.Services.Interfaces.Remote;
using DranoRio.Tests.Core;
using DranoRio.Utils.Extensions;
using DranoRio.ViewModels.Main;
using DranoRio.ViewModels.Web;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Xamarin.Essentials;
using Xunit;

namespace DranoRio.Tests.Jobs
{
    /// <summary>
    /// The start screen's "more" menu: support mail, imprint, the create-walk page and rating the app; and the
    /// walk's report and bug report mails.
    /// </summary>
    [Collection("App")]
    public class J12J16To18MenuTests
    {
        private readonly AppFixture _app;

        public J12J16To18MenuTests(AppFixture app)
        {
            _app = app;
        }

        private static IBrandingService Brandings => Mvx.IoCProvider.Resolve<IBrandingService>();

        /// <summary>
        /// Opens the submenu from the start screen; the count taken first makes the wait find this
        /// submenu.
        /// </summary>
        private async Task<SubMenuViewModel> Menu()
        {
            var since = _app.Views.Shown.Count;
            await (await _app.Views.StartScreen()).ShowSubmenuCommand.ExecuteAsync();
            return await _app.Views.WaitFor<SubMenuViewModel>(since);
        }

        /// <summary>
        /// The e-mail screen for a mail type, opened as the menu (support) or the walk (report,
        /// bug report) opens it; the task gives the screen's result.
        /// </summary>
        private async Task<(EmailViewModel, Task<bool>)> Email(RemoteMailType type)
        {
            var since = _app.Views.Shown.Count;
            Task<bool> closed;
            // Support goes through the menu command, which exposes no result, so the result task
            // stays null.
            if (type == RemoteMailType.SUPPORT)
            {
                (await Menu()).SubmitBugCommand.Execute(null);
                closed = null;
            }
            else
            {
                // An MvvmCross navigation with a result returns a task that completes when the
                // screen closes with its result; the walk and localization entries come back in
                // the feedback mail as "Walk: 12" and "Locale: en".
                closed = Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<EmailViewModel, MailParameters, bool>(new MailParameters(type, "", "",
                    false, new Dictionary<string, string> { { "walk", "12" }, { "localization", "en" } }));
            }
            // The result task is returned unawaited, because it completes only after the form is
            // sent.
            return (await _app.Views.WaitFor<EmailViewModel>(since), closed);
        }

        /// <summary>
        /// A missing mail folder counts as no mails, so the count before the first mail is 0;
        /// sorting keeps the order the same between calls.
        /// </summary>
        private string[] Mails() => Directory.Exists(_app.Server.MailFolder) ? Directory.GetFiles(_app.Server.MailFolder).OrderBy(f => f).ToArray() : new string[0];

        /// <summary>
        /// Each row is a mail type and two headers expected in the mail file the server writes for
        /// it.
        /// </summary>
        [Theory]
        [InlineData(RemoteMailType.SUPPORT, "Type: support", "To: DradeNex")]
        [InlineData(RemoteMailType.REPORT, "Type: report", "To: Heimatverein Musterhausen")]
        [InlineData(RemoteMailType.FEEDBACK, "Walk: 12", "Locale: en")]
        public async Task J12_a_filled_form_is_posted_as_its_mail_type(RemoteMailType type, string header, string otherHeader)
        {
            var (email, closed) = await Email(type);
            // The count is taken after the screen opens but before sending, so exactly one new
            // file is expected.
            var before = Mails().Length;
            email.Message = "Die Brücke ist gesperrt.";
            email.Sender = "gast@example.org";

            // The cast lets the send be awaited; the snackbar appears in the console output
            // captured while it runs.
            var output = await _app.Output(() => ((IMvxAsyncCommand)email.SendCommand).ExecuteAsync());

            var mail = File.ReadAllText(Mails().Last());
            Assert.Equal(before + 1, Mails().Length);
            Assert.Contains(header, mail);
            Assert.Contains(otherHeader, mail);
            Assert.Contains("From: gast@example.org", mail);
            // The message ends the mail; TrimEnd drops trailing line breaks.
            Assert.EndsWith("Die Brücke ist gesperrt.", mail.TrimEnd());
            Assert.Contains("Snackbar: " + "SuccessTitle".Localize(nameof(EmailViewModel)), output);
            Assert.Contains(email, _app.Views.Closed);
            // The support path has no result task; the walk paths must close with true.
            Assert.True(closed == null || await closed);
        }

        /// <summary>
        /// An empty message is refused without a banner, so null is expected; a malformed sender
        /// shows FailedValidationTitle.
        /// </summary>
        [Theory]
        [InlineData("", "gast@example.org", null)]
        [InlineData("Die Brücke ist gesperrt.", "gast(at)example", "FailedValidationTitle")]
        public async Task J12_a_form_without_a_message_or_with_a_bad_sender_is_not_posted(string message, string sender, string title)
        {
            var (email, _) = await Email(RemoteMailType.SUPPORT);
            var before = Mails().Length;
            email.Message = message;
            email.Sender = sender;

            await ((IMvxAsyncCommand)email.SendCommand).ExecuteAsync();

            Assert.Equal(before, Mails().Length);
            // A refused form stays open.
            Assert.DoesNotContain(email, _app.Views.Closed);
            Assert.Equal(title?.Localize(nameof(EmailViewModel)), _app.Banner());
        }

        [Fact]
        public async Task J16_the_imprint_is_the_current_brandings_legal_notice()
        {
            try
            {
                // Store returns whether branding 5, fetched by profile, was stored.
                Assert.True(await Brandings.Store(await Brandings.GetBrandingByProfile(5)));
                var since = _app.Views.Shown.Count;
                (await Menu()).ShowImprintCommand.Execute(null);
                var imprint = await _app.Views.WaitFor<ImprintViewModel>(since);

                Assert.Equal("Stadt Musterhausen, Marktplatz 1, 12345 Musterhausen", imprint.Branding.LegalNotice);
                // The page view is tracked; it is sent here so no later test finds it queued.
                Assert.Contains("dimension1=5", await WalkRun.HitAsync(_app, "url=%2Fimprint"));
            }
            finally
            {
                await Brandings.StoreDefault();
            }
        }

        /// <summary>
        /// The page view reports its load state; a page that failed to load is loaded again once
        /// the network is back.
        /// </summary>
        [Fact]
        public async Task J17_a_web_page_from_the_menu_is_requested_and_reloaded_after_a_load_error_when_online_again()
        {
            await Brandings.StoreDefault();
            var since = _app.Views.Shown.Count;
            var menu = await Menu();
            // The second menu item is the create-walk page; its action opens the web page screen.
            Assert.Equal("SubItemCreateWalk".Localize(), menu.MenuItems[1].Title);
            menu.MenuItems[1].ActionLink.Execute(null);
            var page = await _app.Views.WaitFor<WebPageViewModel>(since);
            var reloads = 0;
            // Counts the reload requests the client raises.
            page.Client.ReloadInteraction.Requested += (s, e) => reloads++;
            try
            {
                Assert.Equal("https://www.tourplanner.example", page.Client.RequestUrl);
                page.Client.ChangeState(WebViewState.LOADING);
                Connectivity.NetworkAccess = NetworkAccess.None;
                // The network is cut between loading and the failure; the LOADED that follows
                // still leaves DetectedError set, as asserted.
                page.Client.ChangeState(WebViewState.LOADING_FAILED);
                page.Client.ChangeState(WebViewState.LOADED);
                Assert.True(page.Client.DetectedError);

                // Setting the network back is what triggers the reload, counted once.
                Connectivity.NetworkAccess = NetworkAccess.Internet;

                Assert.Equal(1, reloads);
            }
            finally
            {
                // NetworkAccess is shared by all tests, so it is restored even when an assertion
                // fails.
                Connectivity.NetworkAccess = NetworkAccess.Internet;
            }
        }

        [Fact]
        public void J17_a_web_page_rebuilt_from_its_saved_state_requests_its_page_again()
        {
            // The view model is built by the container without navigation, so only Prepare and the
            // bundle feed it.
            var page = Mvx.IoCProvider.IoCConstruct<WebPageViewModel>();
            page.Prepare("https://www.tourplanner.example");
            var bundle = new MvxBundle();
            page.SaveState(bundle);

            var rebuilt = Mvx.IoCProvider.IoCConstruct<WebPageViewModel>();
            // The rebuilt page gets nothing but the bundle, so its URL must come from the saved
            // state.
            rebuilt.ReloadState(bundle);

            Assert.Equal("https://www.tourplanner.example", rebuilt.Client.RequestUrl);
        }

        [Fact]
        public async Task J18_rating_opens_the_store_page_of_the_app()
        {
            var menu = await Menu();

            // The command is wrapped in a task so Output can await it while capturing what it
            // writes.
            var output = await _app.Output(() => Task.Run(() => menu.RateAppCommand.Execute(null)));

            // Rating logs a view intent for the app's store page, keyed by its package id.
            Assert.Contains($"StartActivity: {Intent.ActionView} market://details?id=DranoRio.Droid", output);
        }
}
}
