/*
 * Holds the state of an embedded web view: the URL to load, whether a busy indicator is wanted,
 * and the load state the view reports through ChangeState. Reload and back navigation are sent to
 * the view as interactions. A failed load is retried when internet access returns. The URL and the
 * indicator flag are saved to the state bundle as strings and read back from it.
 */
using DranoRio.Framework.Navigation.Parameters;
using DranoRio.Utils.Extensions;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Xamarin.Essentials;

namespace DranoRio.ViewModels.Web
{
    public class WebClientViewModel : BaseViewModel, IMvxViewModel<WebClientParameters>
    {
        private string _requestUrl;

        private readonly MvxInteraction<bool> _reloadInteraction = new MvxInteraction<bool>();
        private readonly MvxInteraction<bool> _navigateBackInteraction = new MvxInteraction<bool>();

        public bool IsBusyIndicatorEnabled { get; protected set; }

        public IMvxInteraction<bool> ReloadInteraction => _reloadInteraction;
        public IMvxInteraction<bool> NavigateBackInteraction => _navigateBackInteraction;

        protected Enums.WebViewState State { get; private set; }

        /// <summary>
        /// Busy is derived only from State, not from the base field.
        /// </summary>
        public override bool IsBusy => State == Enums.WebViewState.LOADING;
        public bool ShowBusyIndicator => IsBusy && IsBusyIndicatorEnabled;
        public bool DetectedError => State == Enums.WebViewState.LOADING_FAILED;

        public string RequestUrl
        {
            get => _requestUrl;
            set => SetProperty(ref _requestUrl, value);
        }

        public WebClientViewModel() : base()
        {
            IsNetworkRequired = true;
        }

        public void Prepare(WebClientParameters request)
        {
            RequestUrl = request.RequestUrl;
            IsBusyIndicatorEnabled = request.IsBusyIndicatorEnabled;
        }

        public void Reload()
        {
            _reloadInteraction.Raise(true);
        }

        public void NavigateBack()
        {
            _navigateBackInteraction.Raise(true);
        }

        public virtual void ChangeState(Enums.WebViewState state)
        {
            // After a failed load, a later LOADED report is ignored so the error stays visible.
            // Example: LOADING_FAILED then LOADED keeps DetectedError true, while LOADING_FAILED
            // then LOADING makes IsBusy true and DetectedError false.
            if (state == Enums.WebViewState.LOADED && DetectedError) return;

            State = state;
            // All four properties are raised because each one is computed from State.
            RaisePropertyChanged(() => State);
            RaisePropertyChanged(() => DetectedError);
            RaisePropertyChanged(() => IsBusy);
            RaisePropertyChanged(() => ShowBusyIndicator);
        }

        protected override void OnNetworkStatusChanged(object sender, ConnectivityChangedEventArgs e)
        {
            // Replaces the base handler, so no warning is shown; a reload happens only when
            // internet access returns after a failed load.
            if (e.NetworkAccess == NetworkAccess.Internet && DetectedError)
            {
                Reload();
            }
        }

        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);

            bundle.Data["requestUrl"] = RequestUrl;
            // Bundle data holds strings, so the flag is written with ToString and read back with
            // bool.Parse.
            bundle.Data["isBusyIndicatorEnabled"] = IsBusyIndicatorEnabled.ToString();
        }

        protected override void ReloadFromBundle(IMvxBundle state)
        {
            base.ReloadFromBundle(state);

            RequestUrl = state.Data["requestUrl"];
            IsBusyIndicatorEnabled = bool.Parse(state.Data["isBusyIndicatorEnabled"]);
        }
    }
}
