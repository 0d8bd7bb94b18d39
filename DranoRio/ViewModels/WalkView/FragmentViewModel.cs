/*
 * Runs an interactive walk: navigation parameters or a walk-change message set Walk and
 * Destination, which sit in static fields of BaseWalkViewModel and are therefore shared by every
 * walk view model. The walk then starts either on first appearing or at once, and routes the user
 * to a target-station view. Walk screens publish WalkViewChangeRequestMessage, and
 * OnViewChangeRequest turns each request into a navigation call, skipping repeats. A language
 * change fetches the localized walk and its stations, swaps them into Walk, and broadcasts a
 * refresh so bound walk screens re-read their properties.
 */
using DranoRio.Enumeration.Types;
using DranoRio.Framework.Messages;
using DranoRio.Framework.Navigation.Parameters;
using DranoRio.Models.Entities.Stations;
using DranoRio.Models.Entities.UI;
using DranoRio.Models.Entities.Walks;
using DranoRio.Utils.Exceptions.Network;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

using DranoRio.Enumeration.Enums;
using DranoRio.Services.Interfaces;
using DranoRio.Services.Interfaces.Remote;
using DranoRio.Utils.Extensions;
using DranoRio.ViewModels.WalkView.Fragments;
using Task = System.Threading.Tasks.Task;

namespace DranoRio.ViewModels.WalkView
{
    /// <summary>
    /// Screen for interactive walking.
    /// </summary>
    public class FragmentViewModel: BaseWalkViewModel, IMvxViewModel<WalkStartParameters>
    {
        /// <summary>
        /// Current shown fragment view.
        /// </summary>
        private WalkFragmentViews CurrentFragmentView { get; set; }

        /// <summary>
        /// Backfield for <see cref="MenuItems"/> property.
        /// </summary>
        private List<MetroItem> _menuItems;

        /// <summary>
        /// Token to detect view change request.
        /// </summary>
        private MvxSubscriptionToken ViewChangeRequestToken { get; }

        /// <summary>
        /// Token to detect walk change request.
        /// </summary>
        private MvxSubscriptionToken WalkChangeRequestToken { get; }

        /// <summary>
        /// Service for storage handling.
        /// </summary>
        private IListStorageService ListStorageService { get; }

        /// <summary>
        /// Service for file handling.
        /// </summary>
        private IFileStorageService FileStorageService { get; }

        /// <summary>
        /// Start the walk as soon as the view appearing.
        /// </summary>
        public bool StartOnAppearing { get; private set; }

        /// <summary>
        /// Checks wether the walk has been completed.
        /// </summary>
        public bool IsWalkClosed => CurrentFragmentView == WalkFragmentViews.WALK_COMPLETED;

        /// <summary>
        /// List of all menu items in the walk menu.
        /// </summary> 
        public List<MetroItem> MenuItems
        {
            get => _menuItems;
            set
            {
                _menuItems = value;
                RaisePropertyChanged(() => MenuItems);
            }
        }

        /// <summary>
        /// Service for network handling (dradenex).
        /// </summary>
        private IRemoteService DradeNexClient { get; }
        
        /// <inheritdoc />
        public FragmentViewModel(IListStorageService listStorageService, IFileStorageService fileStorageService, IRemoteService client, IMvxMessenger messenger) : base(messenger)
        {
            IsNetworkRequired = true;
            // Both subscriptions are made in the constructor, not in ViewAppearing like the base
            // class tokens, so view and walk change requests are still handled while other walk
            // screens are on top. The tokens are kept so ViewDestroy can end them.
            ViewChangeRequestToken = messenger.Subscribe<WalkViewChangeRequestMessage>(OnViewChangeRequest);
            WalkChangeRequestToken = messenger.Subscribe<WalkChangeRequestMessage>(OnWalkChangeRequest);
            DradeNexClient = client;
            ListStorageService = listStorageService;
            FileStorageService = fileStorageService;
        }
        
        /// <inheritdoc />
        public override async Task Initialize()
        {
            await base.Initialize();
            
            await Task.Run(() => {
                // The menu is built only once. It is written to the field directly, so no property
                // change is raised. The exit item is bound to NavigateCompletedCommand, so
                // choosing it requests WALK_COMPLETED rather than EXIT.
                if (MenuItems == null)
                {
                    _menuItems = new List<MetroItem>
                    {
                        new MetroItem("MenuTargetStation".Localize("", "BaseWalkViewModel"),
                            "walkmenu_route", NavigateChangeTargetStationCommand,
                            "MenuTargetStationSubTitle".Localize("", "BaseWalkViewModel")),
                        new MetroItem("MenuQRScan".Localize("", "BaseWalkViewModel"), "walkmenu_qrcode",
                            NavigateQRScanCommand, "MenuQRScanSubTitle".Localize("", "BaseWalkViewModel")),
                        new MetroItem("MenuInformation".Localize("", "BaseWalkViewModel"), "walkmenu_info",
                            NavigateInformationCommand, "MenuInformationSubTitle".Localize("", "BaseWalkViewModel")),
                        new MetroItem("MenuReport".Localize("", "BaseWalkViewModel"), "walkmenu_exclamation",
                            NavigateReportCommand, "MenuReportSubTitle".Localize("", "BaseWalkViewModel")),
                        new MetroItem("MenuBugReport".Localize("", "BaseWalkViewModel"), "walkmenu_feedback",
                            NavigateReportBugCommand, "MenuBugReportSubTitle".Localize("", "BaseWalkViewModel")),
                        new MetroItem("MenuExit".Localize("", "BaseWalkViewModel"), "walkmenu_sign_out",
                            NavigateCompletedCommand, "MenuExitSubTitle".Localize("", "BaseWalkViewModel")),
                    };
                }
            });
        }
        
        /// <inheritdoc />
        public void Prepare(WalkStartParameters parameter)
        {
            // Starting is deferred to ViewAppearing through this flag instead of passing
            // autoStart, so StartWalk runs once the view exists.
            StartOnAppearing = true;
            PrepareWalk(parameter);
        }

        /// <summary>
        /// Prepare the walk with the needed data.
        /// Optional can start the walk.
        /// </summary>
        /// <param name="parameters">Walk navigation parameter.</param>
        /// <param name="autoStart">Start walk as soon as it got the walk data.</param>
        protected void PrepareWalk(WalkStartParameters parameters, bool autoStart = false)
        {
            // Resetting to EMPTY keeps the first view request after a (re)start from being dropped
            // by the same-view check in OnViewChangeRequest. For example, restarting while
            // VIEW_TARGET_STATION was showing would otherwise ignore the new VIEW_TARGET_STATION
            // request.
            CurrentFragmentView = WalkFragmentViews.EMPTY;
            // The Walk setter writes the shared static field and raises change notifications for
            // Walk and IsWalkNavigationEnabled.
            Walk = parameters.Walk;
            Destination = parameters.Station;
            
            if (autoStart)
            {
                StartWalk();
            }
        }
        
        /// <summary>
        /// Start the current stored walk.
        /// </summary>
        public void StartWalk()
        {
            // A preset destination is shown directly. Without one, the first station becomes the
            // destination and the user is sent to choose a target. First() throws if the walk has
            // no stations.
            if (Destination != null)
            {
                OnViewChangeRequest(new WalkViewChangeRequestMessage(this, WalkFragmentViews.VIEW_TARGET_STATION));
            }
            else
            {
                Destination = Walk.Stations.First();
                OnViewChangeRequest(new WalkViewChangeRequestMessage(this, WalkFragmentViews.CHANGE_TARGET_STATION));
            }

            ListStorageService.Update(StorageList.HISTORY, Walk.Uid, 10);
			
            // Dimensions 2 and 3 hold the walk slug and author uid for later analytics events.
            // They are cleared again when an EXIT request is handled.
            AnalyticsService.UpdateDimension(2, Walk.Slug);
            AnalyticsService.UpdateDimension(3, Walk.Author.Uid.ToString());
            AnalyticsService.TrackEvent("Walk", "Start", Walk.Translation.Title, Walk.Uid);
        }

        /// <summary>
        /// Triggered when a walk change is requested.
        /// </summary>
        /// <param name="request">Change request with all needed data.</param>
        protected virtual void OnWalkChangeRequest(WalkChangeRequestMessage request)
        {
            PrepareWalk(request.Parameters, true);
        }

        /// <summary>
        /// Triggered when a view change is requested.
        /// </summary>
        /// <param name="request">Change request with all needed data.</param>
        protected virtual void OnViewChangeRequest(WalkViewChangeRequestMessage request)
        {
            // EXIT is checked before the same-view check, so it always logs the close, clears the
            // walk dimensions and closes this screen.
            if (request.WalkView == WalkFragmentViews.EXIT)
            {
                AnalyticsService.TrackEvent("Walk", "Close", Walk.Translation.Title, Walk.Uid);

                AnalyticsService.ClearDimension(2);
                AnalyticsService.ClearDimension(3);

                NavigationService.Close(this);
                
                return;
            }

            // Repeated requests for the view already recorded as current are ignored, which also
            // stops duplicate navigation.
            if (request.WalkView == CurrentFragmentView)
            {
                return;
            }

            if (request.WalkView == WalkFragmentViews.VIEW_TARGET_STATION)
            {
                // Entering the target-station view marks the destination as viewed and switches
                // off fixed entry in the walk's navigation settings.
                Destination.IsViewed = true; // Set station viewed.
                Walk.Navigation.Settings.IsFixedEntryEnabled = false;
            }

            // The current view is recorded before navigating, including for the two views handled
            // by SelectTargetViewModel. The roadmap passes its view type, while change-target
            // passes null.
            CurrentFragmentView = request.WalkView;
            if (request.WalkView == WalkFragmentViews.SHOW_ROADMAP ||
                request.WalkView == WalkFragmentViews.CHANGE_TARGET_STATION)
            {
                NavigationService.Navigate<SelectTargetViewModel, SelectTargetViewParameters>(
                    new SelectTargetViewParameters(request.WalkView == WalkFragmentViews.SHOW_ROADMAP ?
                        request.WalkView.Type : null));
                return;
            }
            
            // All other views navigate to the type carried by the WalkFragmentViews value.
            NavigationService.Navigate(CurrentFragmentView.Type);
        }
        
        /// <summary>
        /// Triggered when the translation of the walk should be changed.
        /// </summary>
        public ICommand ChangeTranslation => new MvxAsyncCommand(async () =>
        {
            // The selector returns a locale, or null when closed without applying. Null, empty or
            // the already active locale ends here without setting IsBusy.
            var locale = await NavigationService.Navigate<LanguageSelectorViewModel, Walk, string>(Walk);

            if (string.IsNullOrEmpty(locale) || locale == Walk.Translation.Locale)
            {
                return;
            }

            IsBusy = true;

            try {
                // Stations are fetched only after the localization succeeds, and Walk is changed
                // only when both are non-null, so translation and stations stay matched. Either
                // early return still runs the finally block but skips the refresh message at the
                // end.
                var localization = await DradeNexClient.GetWalkLocalization(Walk.Uid, locale);

                if (localization == null)
                {
                    return;
                }

                var stations = await DradeNexClient.GetWalkStations(Walk.Uid, locale);

                if (stations == null)
                {
                    return;
                }

                Walk.Translation = localization;
                Walk.Stations = new System.Collections.ObjectModel.ObservableCollection<Station>(stations);
                // The destination is looked up again by Uid through Walk.Navigation, so it points
                // at the station from the newly loaded, localized data.
                Destination = Walk.Navigation.GetStationById(Destination.Uid);
				
				MessengerService.Publish(new DestinationLocalizationChangedMessage(this, Destination));
            }
            catch(NetworkException) {
                // After a network failure, execution continues past the finally block, so the
                // refresh message is still published.
                ShowNetworkWarning();
            }
            finally
            {
                IsBusy = false;
            }
            
            // Every walk view model subscribed in its ViewAppearing receives this message and
            // raises change notifications for all its properties.
            MessengerService.Publish(new RaiseAllPropertiesChangedMessage(this));
        });

        /// <summary>
        /// Close command to leave the walk.
        /// </summary>
        public ICommand CloseCommand => NavigateExitCommand;

        /// <inheritdoc />
        public override void ViewAppearing()
        {
            base.ViewAppearing();
            if (StartOnAppearing)
            {
                // The flag is cleared before starting, so later appearances, such as returning
                // from target selection, do not restart the walk or log another start.
                StartOnAppearing = false;
                StartWalk();
            }
        }

        /// <inheritdoc />
        public override void ViewDestroy(bool viewFinishing = true)
        {
            // When the view is only being recreated (viewFinishing false), the subscriptions are
            // kept, because this view model and its constructor-made subscriptions stay in use.
            if (viewFinishing)
            {
                ViewChangeRequestToken?.Dispose();
                WalkChangeRequestToken?.Dispose();
            }

            base.ViewDestroy(viewFinishing);
        }
    }
}
