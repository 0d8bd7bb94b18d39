/*
 * Checks where the presenter puts the start, branding, settings, offline, mail, imprint and web
 * screens, in the same way as the search screen test. Each view model is built by the container,
 * prepared and handed to Views.PlacesOf, which gives a "host:container" place for each view type.
 * A dialog is placed over the activity on top when it is shown, so the order of the list matters.
 * SubMenu follows Start, BrandingPreview follows the branding activity and its tabs, and
 * OfflineData follows OfflineManager. Activities come out as ":0", fragments with their host and
 * frame id, dialogs with their host and 0.
 */
using System.Linq;
using System.Threading.Tasks;
using DranoRio.Droid;
using DranoRio.Droid.Views.Branding;
using DranoRio.Droid.Views.Branding.Preview;
using DranoRio.Droid.Views.Branding.Search;
using DranoRio.Droid.Views.Main;
using DranoRio.Droid.Views.Offline;
using DranoRio.Droid.Views.Preferences;
using DranoRio.Droid.Views.Preferences.Fragments;
using DranoRio.Droid.Views.Web;
using DranoRio.Enumeration.Enums;
using DranoRio.Framework.Navigation.Parameters;
using DranoRio.Tests.Core;
using DranoRio.ViewModels.Branding;
using DranoRio.ViewModels.Branding.Preview;
using DranoRio.ViewModels.Branding.Search;
using DranoRio.ViewModels.Main;
using DranoRio.ViewModels.Offline;
using DranoRio.ViewModels.Preferences;
using DranoRio.ViewModels.Preferences.Fragments;
using DranoRio.ViewModels.Web;
using MvvmCross;
using MvvmCross.ViewModels;
using Xunit;

namespace DranoRio.Tests.Screens
{
    /// <summary>
    /// Joins the "App" collection, so the shared AppFixture is passed in and kept for its Views.
    /// </summary>
    [Collection("App")]
    public class StartScreenTests
    {
        private readonly AppFixture _app;

        public StartScreenTests(AppFixture app)
        {
            _app = app;
        }

        /// <summary>
        /// The start, branding, settings, offline, e-mail, imprint and web screens are shown for
        /// their view models where their attributes put them: the branding tabs in the selection's
        /// pager, the preferences inside the settings page, dialogs over the activity on top.
        /// </summary>
        [Fact]
        public async Task The_presenter_shows_each_start_screen_where_its_attributes_say()
        {
            // As the navigation prepares them: the start screen's tiles, the form's mail type.
            IMvxViewModel Prepared(IMvxViewModel viewModel)
            {
                // Every view model gets the plain Prepare; because of the "as" cast, only
                // EmailViewModel also gets the MailParameters call, with SUPPORT and empty texts.
                viewModel.Prepare();
                (viewModel as EmailViewModel)?.Prepare(new MailParameters(RemoteMailType.SUPPORT, "", "", false));
                return viewModel;
            }

            // Prepared runs for each view model before PlacesOf sees it, in list order.
            var placeOf = await _app.Views.PlacesOf(new[] { typeof(StartViewModel), typeof(SubMenuViewModel), typeof(BrandingViewModel), typeof(BrandingListViewModel), typeof(BrandingScanViewModel),
                typeof(BrandingPreviewViewModel), typeof(MainPreferenceViewModel), typeof(PreferenceViewModel), typeof(OfflineManagerViewModel), typeof(OfflineDataViewModel),
                typeof(EmailViewModel), typeof(ImprintViewModel), typeof(WebPageViewModel) }
                .Select(viewModel => Prepared((IMvxViewModel)Mvx.IoCProvider.IoCConstruct(viewModel))).ToArray());

            // SubMenu is a dialog over the start activity, which is on top when it comes up.
            Assert.Equal("StartView:0", placeOf(typeof(SubMenuView)));
            // The branding tabs go into the branding pager, not into the activity's root.
            Assert.Equal("BrandingView:" + Resource.Id.ViewPager_Branding, placeOf(typeof(BrandingListView)));
            Assert.Equal("BrandingView:" + Resource.Id.ViewPager_Branding, placeOf(typeof(BrandingScanView)));
            // The preview is listed after both tabs, so BrandingView is still the activity it
            // covers.
            Assert.Equal("BrandingView:0", placeOf(typeof(BrandingPreviewView)));
            // The preference fragment is placed in the settings page's preference_content frame.
            Assert.Equal("MainPreferenceView:" + Resource.Id.preference_content, placeOf(typeof(PreferenceView)));
            Assert.Equal("OfflineManagerView:0", placeOf(typeof(OfflineDataView)));
            // Every activity, wherever it stands in the list, reports no host and container 0.
            foreach (var activity in new[] { typeof(StartView), typeof(BrandingView), typeof(MainPreferenceView), typeof(EmailView), typeof(ImprintView), typeof(WebPageView) })
            {
                Assert.Equal(":0", placeOf(activity));
            }
        }
    }
}
