/*
 * Wraps a WebClientViewModel so a page can show a given URL. Prepare passes the URL on with the
 * busy indicator turned off, and the reload and back commands forward to the client. The client is
 * constructed here, so appearing, disappearing, destroy, and state save and restore reach it only
 * through the page's overrides.
 */
using System.Windows.Input;
using DranoRio.Framework.Navigation.Parameters;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace DranoRio.ViewModels.Web
{
    public class WebPageViewModel : BaseViewModel, IMvxViewModel<string>
    {
        private WebClientViewModel _client;
        public WebClientViewModel Client 
        { 
            get => _client; 
            set => SetProperty(ref _client, value); 
        }

        public WebPageViewModel() : base()
        {
            Client = new WebClientViewModel();
        }

        public void Prepare(string request)
        {
            // False turns the busy indicator off, so a loading page shows no spinner, although the
            // client's IsBusy still follows the load state.
            Client.Prepare(new WebClientParameters(request, false));
        }

        /// <summary>
        /// A new command is built on each read.
        /// </summary>
        public ICommand ReloadPageCommand => 
            new MvxCommand(() => Client.Reload());

        public ICommand NavigateBackCommand => 
            new MvxCommand(() => Client.NavigateBack());

        public override void ViewAppearing()
        {
            base.ViewAppearing();

            // Page and client both run the base appearing steps, so each subscribes to
            // connectivity changes on its own.
            Client.ViewAppearing();
        }

        public override void ViewDisappearing()
        {
            base.ViewDisappearing();

            Client.ViewDisappearing();
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            // The client is destroyed only when the view is finishing; otherwise it is kept along
            // with the page.
            if (viewFinishing)
            {
                Client.ViewDestroy(viewFinishing);
            }

            base.ViewDestroy(viewFinishing);
        }

        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);

            // SaveState runs the client's SaveStateToBundle, which writes its URL and indicator
            // flag into the page's bundle.
            Client.SaveState(bundle);
        }

        protected override void ReloadFromBundle(IMvxBundle state)
        {
            base.ReloadFromBundle(state);

            // Prepare does not run for a page rebuilt from saved state, so the client's URL comes
            // back from the bundle.
            Client.ReloadState(state);
        }
    }
}
