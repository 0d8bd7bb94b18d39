/*
 * Exposes three commands that each open the web page view model with a link from the current
 * walk's translation (website, YouTube or Facebook). It also reports the information page to
 * analytics under a path built from the walk slug and locale.
 */
using System;
using System.Windows.Input;
using DranoRio.ViewModels.Web;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;

namespace DranoRio.ViewModels.WalkView.Fragments
{
    public class InformationViewModel : BaseWalkViewModel
    {
        public InformationViewModel(IMvxMessenger messenger) : base(messenger) { }

        public ICommand NavigateWebViewCommand
        {
            get
            {
                // A new command is built on every read of the property, and the link is read from
                // Walk only when the command runs, so it follows whatever walk is current at that
                // moment.
                return new MvxAsyncCommand(async () =>
                    await NavigationService.Navigate<WebPageViewModel, string>(Walk.Translation.Website)
                );
            }
        }

        public ICommand NavigateYoutubeCommand
        {
            get
            {
                return new MvxAsyncCommand(async () =>
                    await NavigationService.Navigate<WebPageViewModel, string>(Walk.Translation.Youtube)
                );
            }
        }

        public ICommand NavigateFacebookCommand
        {
            get
            {
                return new MvxAsyncCommand(async () =>
                    await NavigationService.Navigate<WebPageViewModel, string>(Walk.Translation.Facebook)
                );
            }
        }

        protected override void TrackView()
        {
            // The page path has the form /walks/{slug}/{locale}/information.
            AnalyticsService.TrackPage(
                "Information",
                $"/walks/{Walk.Slug}/{Walk.Translation.Locale}/information");
        }
    }
}
