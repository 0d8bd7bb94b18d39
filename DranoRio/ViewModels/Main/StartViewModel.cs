/*
 * Start screen. Builds the main menu tiles in the branding's secondary colour and recolours them
 * when the branding changes. LaunchCommand wraps Launch in an MvxNotifyTask. Launch marks the app
 * as launched and may resolve a deferred-install meta, then locks the deferred-install service.
 * With no meta and no stored branding it sends the user to branding selection and an optional walk
 * preview; with a meta it stores the default branding if needed and navigates to the decoded URL.
 * SubMenuViewModel builds the secondary menu and rebuilds it on branding changes.
 */
using FenbeFen.Plugin.Matomo.Utilities.Attributes;
using MvvmCross.Plugin.Messenger;
using DranoRio.Services.Interfaces;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using DranoRio.Utils.Extensions;
using DranoRio.ViewModels.Search;
using System;
using System.Threading.Tasks;
using DranoRio.Services.Interfaces.Remote;
using DranoRio.ViewModels.Branding;
using System.Windows.Input;
using DranoRio.Framework.Navigation.Parameters;
using DranoRio.Framework.Navigation.Results;
using DranoRio.ViewModels.Preferences;
using DranoRio.Framework.Messages;
using DranoRio.ViewModels.Search.List;
using DranoRio.Enumeration;
using DranoRio.Models.Entities.UI;
using FenbeFen.Plugin.RateApp;
using MvvmCross;
using DranoRio.ViewModels.WalkView;
using System.Net;
using DranoRio.ViewModels.Offline;
using DranoRio.ViewModels.Web;
using DranoRio.Framework.Interactions;

namespace DranoRio.ViewModels.Main
{
    [Tracking("Start", "/start")]
    public sealed class StartViewModel : BaseViewModel
    {
        private MvxObservableCollection<MetroItem> _menuItems;

        private MvxSubscriptionToken BrandingChangedToken { get; }
        /// <summary>
        /// Raised with true when Launch begins; LaunchDoneInteraction is raised when a launch path
        /// ends or fails.
        /// </summary>
        private MvxInteraction<bool> OnLaunchStartInteraction { get; } = new MvxInteraction<bool>();
        private MvxInteraction<LaunchInteraction> OnLaunchDoneInteraction { get; } = new MvxInteraction<LaunchInteraction>();

        private IPreviewService PreviewService { get; }
        private IDeferredInstallService DeferredInstallService { get; }

        public MvxNotifyTask LaunchTask { get; private set; }

        public StartViewModel(IMvxMessenger messenger, IPreviewService previewService, IDeferredInstallService deferredInstallService)
        {
            PreviewService = previewService;
            DeferredInstallService = deferredInstallService;
            BrandingChangedToken = messenger.Subscribe<BrandingChangedMessage>(BrandingChanged);
        }

        public IMvxInteraction<bool> LaunchStartInteraction => OnLaunchStartInteraction;
        public IMvxInteraction<LaunchInteraction> LaunchDoneInteraction => OnLaunchDoneInteraction;

        public bool HasLaunchedBefore { get; set; }
        /// <summary>
        /// The launcher is shown before the first launch, and afterwards for as long as no branding
        /// is stored.
        /// </summary>
        public bool IsLauncherVisible => !HasLaunchedBefore || !BrandingService.HasStoredBranding;

        public MvxObservableCollection<MetroItem> MenuItems { get => _menuItems; set => SetProperty(ref _menuItems, value); }

        public override void Prepare()
        {
            base.Prepare();

            // Each tile takes its background from Branding when it is built; later branding
            // changes update only that background, through Reload.
            MenuItems = new MvxObservableCollection<MetroItem>
            {
                new MetroItem("MenuItemNearWalks".Localize(), "main_map_marker_radius", NavigateMapSearchCommand, "MenuItemNearWalksHint".Localize(), Branding.SecondaryColor),
                new MetroItem("MenuItemSearchWalks".Localize(), "main_search_web", NavigateExploreCommand, "MenuItemSearchWalksHint".Localize(), Branding.SecondaryColor),
                new MetroItem("MenuItemQRScan".Localize(), "main_qrscan", NavigateQRSearchCommand, "MenuItemQRScanHint".Localize(), Branding.SecondaryColor),
                new MetroItem("MenuItemMore".Localize(), "main_menu", ShowSubmenuCommand, "MenuItemMoreHint".Localize(), Branding.SecondaryColor)
            };
        }

        public void BrandingChanged(BrandingChangedMessage m)
        {
            Branding = m.Branding;
            Reload();
        }

        protected override void ReloadBranding()
        {
            base.ReloadBranding();
            Reload();
        }

        private void Reload()
        {
            // Requires MenuItems to have been built by Prepare; titles, icons and commands stay as
            // they are.
            MenuItems.ForEach(i => i.Background = Branding.SecondaryColor);
        }

        /// <summary>
        /// Each of these getters creates a new command instance every time it is read.
        /// </summary>
        public IMvxAsyncCommand ShowSubmenuCommand => new MvxAsyncCommand(async () => await NavigationService.Navigate<SubMenuViewModel>());
        public IMvxAsyncCommand NavigateQRSearchCommand => new MvxAsyncCommand(async () => await NavigationService.Navigate<ScannerViewModel>());
        public IMvxAsyncCommand NavigateMapSearchCommand => new MvxAsyncCommand(async () => await NavigationService.Navigate<MapSearchViewModel>());
        public IMvxAsyncCommand<string> NavigateExploreCommand => new MvxAsyncCommand<string>(async term =>
        {
            // Only an exactly empty term is skipped; null reaches SearchViewParameters unchanged.
            if (term == string.Empty) return;

            await NavigationService.Navigate<ListSearchViewModel, SearchViewParameters>(new SearchViewParameters(typeof(ExploreViewModel), term));
        });
        public IMvxAsyncCommand NavigateFavouriteCommand => new MvxAsyncCommand(async () => await NavigationService.Navigate<ListSearchViewModel, SearchViewParameters>(new SearchViewParameters(typeof(FavouriteViewModel))));
        public IMvxAsyncCommand NavigateHistoryCommand => new MvxAsyncCommand(async () => await NavigationService.Navigate<ListSearchViewModel, SearchViewParameters>(new SearchViewParameters(typeof(HistoryViewModel))));

        public IMvxCommand<string> LaunchCommand => new MvxCommand<string>(meta =>
        {
            // A null meta after the first launch is ignored, while any non-null meta starts a new
            // launch, for example a link opened later while the app is running.
            if (meta == null && HasLaunchedBefore) return;

            // If Launch throws, the deferred-install service is still locked and the done
            // interaction is raised with a default LaunchInteraction.
            LaunchTask = MvxNotifyTask.Create(() => Launch(meta), e =>
            {
                DeferredInstallService.Lock();
                OnLaunchDoneInteraction.Raise(new LaunchInteraction());
            });

            // LaunchTask has a plain setter, so the change is announced here by hand.
            RaisePropertyChanged(() => LaunchTask);
        });

        private async Task Launch(string meta)
        {
            // Set before any await, so a second null-meta LaunchCommand issued during this run is
            // ignored.
            HasLaunchedBefore = true;
            OnLaunchStartInteraction.Raise(true);

            if (string.IsNullOrEmpty(meta))
            {
                // Only an empty meta triggers the referrer lookup, and the lookup may still yield
                // null.
                meta = await TryResolveDeferredInstall();
            }

            // Locking after the first attempt makes later TryResolveDeferredInstall calls return
            // null at once.
            DeferredInstallService.Lock();

            if (string.IsNullOrEmpty(meta))
            {
                if (!BrandingService.HasStoredBranding)
                {
                    // The result is whatever BrandingViewModel passes to Close, so it is null when
                    // the chosen message carried no Extract.
                    MetaResult result = await NavigationService.Navigate<BrandingViewModel, MetaResult>();

                    if (result != null)
                    {
                        // On this path the done interaction fires twice: once with false here,
                        // before the preview, and once with the default value below.
                        OnLaunchDoneInteraction.Raise(new LaunchInteraction(false));

                        // A null result from the preview means no walk is started.
                        WalkStartParameters parameters = await PreviewService.ShowPreview(result.Type, result.Parameters);

                        if (parameters != null)
                        {
                            await NavigationService.Navigate<FragmentViewModel, WalkStartParameters>(parameters);
                        }
                    }
                }

                OnLaunchDoneInteraction.Raise(new LaunchInteraction());
            }
            else
            {
                // The meta arrives URL-encoded, so for example "%2Fwalk%3Fid%3D5" becomes
                // "/walk?id=5" before being used as a navigation route.
                string url = WebUtility.UrlDecode(meta);

                if (!BrandingService.HasStoredBranding)
                {
                    // Makes sure a branding exists before the linked screen opens.
                    await BrandingService.StoreDefault();
                }

                // Two fixed 750 ms waits add 1.5 s around the navigation before done is raised.
                await Task.Delay(750);
                await NavigationService.Navigate(url);
                await Task.Delay(750);

                OnLaunchDoneInteraction.Raise(new LaunchInteraction(false));
            }
        }

        private async Task<string> TryResolveDeferredInstall()
        {
            // Each missing step returns null: a locked service, an empty referrer, or a referrer
            // with no match.
            if (DeferredInstallService.IsLocked) return null;

            string referrer = await DeferredInstallService.FindReferrer();

            if (string.IsNullOrEmpty(referrer)) return null;

            var pathData = await DeferredInstallService.MatchReferrer(referrer);

            if (pathData == null) return null;

            return pathData.Meta;
        }

        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);

            // Saved as "True" or "False" through ToString; bool.Parse reads either form back.
            bundle.Data["HasLaunchedBefore"] = HasLaunchedBefore.ToString();
        }

        protected override void ReloadFromBundle(IMvxBundle state)
        {
            base.ReloadFromBundle(state);

            HasLaunchedBefore = bool.Parse(state.Data["HasLaunchedBefore"]);
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            if (viewFinishing)
            {
                // Unsubscribes only when the view is finishing, so recreated views keep getting
                // branding updates.
                BrandingChangedToken?.Dispose();
            }

            base.ViewDestroy(viewFinishing);
        }
    }

    /// <summary>
    /// Secondary menu opened from the start screen's last tile. It holds its own branding
    /// subscription and rebuilds its items whenever the branding changes.
    /// </summary>
    public class SubMenuViewModel : BaseViewModel
    {
        private MvxSubscriptionToken BrandingChangedToken { get; }

        private MvxObservableCollection<MetroItem> _menuItems;

        public SubMenuViewModel(IMvxMessenger messenger)
        {
            BrandingChangedToken = messenger.Subscribe<BrandingChangedMessage>(BrandingChanged);
        }

        public override void Prepare()
        {
            base.Prepare();

            RefreshMenu();
        }

        public void RefreshMenu()
        {
            var menu = new MvxObservableCollection<MetroItem>
            {
                new MetroItem("SubItemSettings".Localize(), "icon_setting", ShowSettingsCommand, "SubItemSettingsHint".Localize()),
                new MetroItem("SubItemRateApp".Localize(), "icon_star", RateAppCommand, "SubItemRateAppHint".Localize()),
                new MetroItem("SubItemFeedback".Localize(), "icon_bug", SubmitBugCommand, "SubItemFeedbackHint".Localize()),
                new MetroItem("SubItemImprint".Localize(), "icon_info_circle", ShowImprintCommand, "SubItemImprintHint".Localize())
            };

            // Inserting at index 1 places the extra item right after Settings, giving five items
            // for the default branding and four otherwise.
            if (Branding.IsDefault)
            {
                menu.Insert(1, new MetroItem("SubItemCreateWalk".Localize(), "icon_web", NavigateWebViewCommand, "SubItemCreateWalkHint".Localize()));
            }

            // A fresh collection is assigned instead of editing the old one, so bindings get a
            // single MenuItems change.
            MenuItems = menu;
        }

        public MvxObservableCollection<MetroItem> MenuItems { get => _menuItems; set => SetProperty(ref _menuItems, value); }

        /// <summary>
        /// IRateAppTask is resolved from the IoC container each time the command runs.
        /// </summary>
        public ICommand RateAppCommand => new MvxCommand(() => Mvx.IoCProvider.Resolve<IRateAppTask>().Show());
        public ICommand ShowSettingsCommand => new MvxAsyncCommand(async () => await NavigationService.Navigate<MainPreferenceViewModel>());
        /// <summary>
        /// The bool result of the mail screen is awaited but not used.
        /// </summary>
        public ICommand SubmitBugCommand => new MvxAsyncCommand(async () => await NavigationService.Navigate<EmailViewModel, MailParameters, bool>(new MailParameters(Enumeration.Enums.RemoteMailType.SUPPORT, "TypeFeedback".Localize("", "EmailViewModel"), "SubItemFeedback".Localize(), true)));
        public ICommand ShowOfflineDateCommand => new MvxAsyncCommand(async () => await NavigationService.Navigate<OfflineManagerViewModel>());
        public ICommand ShowImprintCommand => new MvxAsyncCommand(async () => await NavigationService.Navigate<ImprintViewModel>());
        public ICommand ChangeBrandingCommand => new MvxAsyncCommand(async () => await NavigationService.Navigate<BrandingViewModel>());
        public ICommand NavigateWebViewCommand => new MvxAsyncCommand(async () => await NavigationService.Navigate<WebPageViewModel, string>("https://www.tourplanner.example"));

        public void BrandingChanged(BrandingChangedMessage m)
        {
            Branding = m.Branding;
            // The whole menu is rebuilt because whether the branding is default decides if the
            // extra item appears.
            RefreshMenu();
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            if (viewFinishing)
            {
                BrandingChangedToken?.Dispose();
            }

            base.ViewDestroy(viewFinishing);
        }
    }
}
