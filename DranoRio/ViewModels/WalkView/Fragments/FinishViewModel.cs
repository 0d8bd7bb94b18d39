using DranoRio.Framework.Messages;
using DranoRio.ViewModels.Web;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using System.Windows.Input;

namespace DranoRio.ViewModels.WalkView.Fragments
{
    /// <inheritdoc />
    public class FinishViewModel : BaseWalkViewModel
    {
        /// <inheritdoc />
        public FinishViewModel(IMvxMessenger messenger) : base(messenger)
        {
        }

        /// <summary>
        /// Open webview on current walk url.
        /// </summary>
        public ICommand NavigateWebViewCommand => new MvxAsyncCommand(
            async () => await NavigationService.Navigate<WebPageViewModel, string>(Walk.Translation.Website));

        /// <summary>
        /// Open youtube webview on current walk url.
        /// </summary>
        public ICommand NavigateYoutubeCommand => new MvxAsyncCommand(
            async () => await NavigationService.Navigate<WebPageViewModel, string>(Walk.Translation.Youtube));

        /// <summary>
        /// Open facebook webview on current walk url.
        /// </summary>
        public ICommand NavigateFacebookCommand => new MvxAsyncCommand(
            async () => await NavigationService.Navigate<WebPageViewModel, string>(Walk.Translation.Facebook));

        /// <summary>
        /// Open dradenex webview on current walk url.
        /// </summary>
        public ICommand NavigateDradeNexCommand => new MvxAsyncCommand(
            async () => await NavigationService.Navigate<WebPageViewModel, string>("https://www.dradenex.example"));
    }
}
