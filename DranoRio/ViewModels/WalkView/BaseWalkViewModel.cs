using DranoRio.Enumeration.Enums;
using DranoRio.Enumeration.Types;
using DranoRio.Framework.Messages;
using DranoRio.Framework.Navigation.Parameters;
using DranoRio.Models.Entities.Stations;
using DranoRio.Models.Entities.Walks;
using DranoRio.Services.Interfaces;
using DranoRio.Utils.Extensions;
using DranoRio.ViewModels.Main;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Input;

namespace DranoRio.ViewModels.WalkView
{
    /// <summary>
    /// Abstract viewmodel for all walk submenus.
    /// </summary>
    public abstract class BaseWalkViewModel: BaseViewModel
    {
        /// <summary>
        /// Backfield for <see cref="Walk"/> property.
        /// </summary> 
        private static Walk _walk;

        /// <summary>
        /// Backfield for <see cref="Destination"/> property.
        /// </summary> 
        private static Station _destination;
        
        /// <summary>
        /// Token to detect destination change request.
        /// </summary>
        private MvxSubscriptionToken DestinationChangeRequestToken { get; set; }
        
        /// <summary>
        /// Token to detect refresh propties request.
        /// </summary>
        private MvxSubscriptionToken RefreshAllPropertiesToken { get; set; }

        /// <summary>
        /// Messenger service is updating the submenu items.
        /// </summary>
        protected IMvxMessenger MessengerService { get; }

        /// <summary>
        /// Current walk.
        /// </summary>
        public static string Walkname => _walk.Translation.Title;
        public Walk Walk {
            // When no walk is held, it is loaded synchronously from storage, blocking the caller
            // until the read completes.
            get => _walk ?? (
                _walk = Mvx.IoCProvider.Resolve<IFileStorageService>()
                    .ReadEntityAsync<Walk>(Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "active-walk.txt")).Result
                );
          
            set
            {
                _walk = value;
                RaisePropertyChanged(() => Walk);
                RaisePropertyChanged(() => IsWalkNavigationEnabled);
            }
        }

        /// <summary>
        /// Current destination station.
        /// </summary>
        public Station Destination {
            get => _destination;
            set
            {
                _destination = value;
                RaisePropertyChanged(() => Destination);
                RaisePropertyChanged(() => IsDestinationNavigationEnabled);
            }
        }

        /// <summary>
        /// Flag for checking if the walk navigation is enabled.
        /// </summary>
        public bool IsWalkNavigationEnabled => Walk.Navigation.Settings.IsNavigationEnabled;

        /// <summary>
        /// Flag for checking if the destination navigation is enabled.
        /// </summary>
        public bool IsDestinationNavigationEnabled =>
            IsWalkNavigationEnabled && Destination.Navigation.Settings.IsNavigationEnabled;

        /// <inheritdoc />
        public BaseWalkViewModel(IMvxMessenger messenger)
        {
            MessengerService = messenger;
        }

        /// <summary>
        /// Triggered when retriggered all property change.
        /// </summary>
        /// <param name="request">Reload request with less information.</param>
        protected virtual void OnRefreshProperties(RaiseAllPropertiesChangedMessage request)
        {
            RaiseAllPropertiesChanged();
        }
        
        /// <summary>
        /// Triggered when the target station chagned.
        /// </summary>
        /// <param name="request">Target station change request.</param>
        protected virtual void OnDestinationChangeRequest(WalkDestinationChangeRequestMessage request)
        {
            Destination = request.Destination;
            
            // A null or EMPTY change view only updates the destination without switching views.
            if (request.ChangeView != null && request.ChangeView != WalkFragmentViews.EMPTY)
            {
                MessengerService.Publish(new WalkViewChangeRequestMessage(this, request.ChangeView));
            }
        }
        
        /// <summary>
        /// Send walk view change request to change the view to navigate target station.
        /// </summary>
        public ICommand NavigateTargetStationCommand => new MvxCommand(() => {
            // Stations without navigation open their detail view instead of the navigation view.
            if (Destination.Navigation.Settings.IsNavigationEnabled) {
                MessengerService.Publish(new WalkViewChangeRequestMessage(this, WalkFragmentViews.NAVIGATE_TARGET_STATION));
            } else {
                MessengerService.Publish(new WalkViewChangeRequestMessage(this, WalkFragmentViews.VIEW_TARGET_STATION));
            }
        });

        /// <summary>
        /// Send walk view change request to change the view to change target station.
        /// </summary>
        public ICommand NavigateChangeTargetStationCommand => new MvxCommand(() => {
            MessengerService.Publish(new WalkViewChangeRequestMessage(this, WalkFragmentViews.CHANGE_TARGET_STATION));
        });

        /// <summary>
        /// Send walk view change request to change the view to view target station.
        /// </summary>
        public ICommand NavigateViewTargetStationCommand => new MvxCommand(() => {
            MessengerService.Publish(new WalkViewChangeRequestMessage(this, WalkFragmentViews.VIEW_TARGET_STATION));
        });

        /// <summary>
        /// Send walk view change request to change the view to scan qr codes.
        /// </summary>
        public ICommand NavigateQRScanCommand => new MvxCommand(() => {
            MessengerService.Publish(new WalkViewChangeRequestMessage(this, WalkFragmentViews.SCAN_QRCODE));
        });

        /// <summary>
        /// Send walk view change request to change the view to show walk information.
        /// </summary>
        public ICommand NavigateInformationCommand => new MvxCommand(() => {
            MessengerService.Publish(new WalkViewChangeRequestMessage(this, WalkFragmentViews.WALK_INFORMATION));
        });

        /// <summary>
        /// Send walk view change request to change the view to walk completed.
        /// </summary>
        public ICommand NavigateCompletedCommand => new MvxCommand(() => {
            MessengerService.Publish(new WalkViewChangeRequestMessage(this, WalkFragmentViews.WALK_COMPLETED));
        });

        /// <summary>
        /// Send walk view change request to change the view to exit.
        /// </summary>
        public ICommand NavigateExitCommand => new MvxCommand(() => {
            MessengerService.Publish(new WalkViewChangeRequestMessage(this, WalkFragmentViews.EXIT));
        });
        
        /// <summary>
        /// Send mail view change request to write a mail to the walk author.
        /// </summary>
        public ICommand NavigateReportCommand => new MvxAsyncCommand(async () => {
            await NavigationService.Navigate<EmailViewModel, MailParameters, bool>(
                new MailParameters(RemoteMailType.REPORT, "TypeReport".Localize(string.Empty, nameof(EmailViewModel)),
                    "MenuReport".Localize(string.Empty, nameof(BaseWalkViewModel)), true,
                    new Dictionary<string, string> {
                        { "walk", Walk.Uid.ToString() }
                    }
                ));
        });
        

        /// <summary>
        /// Send mail view change request to write a bug report to dradenex.
        /// </summary>
        public ICommand NavigateReportBugCommand => new MvxAsyncCommand(async () => {
            await NavigationService.Navigate<EmailViewModel, MailParameters, bool>(
                new MailParameters(RemoteMailType.FEEDBACK, "TypeBug".Localize(string.Empty, nameof(EmailViewModel)),
                    "MenuBugReport".Localize(string.Empty, nameof(BaseWalkViewModel)), false,
                    new Dictionary<string, string> {
                        { "walk", Walk.Uid.ToString() },
                        { "localization", Walk.Translation.Locale }
                    }
                ));
        });

        /// <inheritdoc />
        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);
            // The save is not awaited, so the file may still be written after the bundle is saved.
            Mvx.IoCProvider.Resolve<IFileStorageService>().SaveEntityAsync(Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "active-walk.txt"), Walk);
            bundle.Data["destination"] = JsonConvert.SerializeObject(Destination);
        }

        /// <inheritdoc />
        protected override void ReloadFromBundle(IMvxBundle state)
        {
            base.ReloadFromBundle(state);
            // Static state survives when only the view was rebuilt; the stored copies are read
            // only when it was lost.
            if (Walk == null)
            {
                Walk = Mvx.IoCProvider.Resolve<IFileStorageService>()
                    .ReadEntityAsync<Walk>(Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "active-walk.txt")).Result;
            }

            if (Destination == null)
            {
                Destination = JsonConvert.DeserializeObject<Station>(state.Data["destination"]);
            }
        }

        /// <inheritdoc />
        public override void ViewAppearing()
        {
            base.ViewAppearing();
            // Subscriptions follow view visibility, so only visible walk views react to
            // destination and refresh messages.
            DestinationChangeRequestToken =
                MessengerService.Subscribe<WalkDestinationChangeRequestMessage>(OnDestinationChangeRequest);
            RefreshAllPropertiesToken =
                MessengerService.Subscribe<RaiseAllPropertiesChangedMessage>(OnRefreshProperties);
        }

        /// <inheritdoc />
        public override void ViewDisappeared()
        {
            base.ViewDisappeared();
            // Disposing here pairs with the subscribe in ViewAppearing so repeated appearances do
            // not pile up handlers.
            DestinationChangeRequestToken?.Dispose();
            RefreshAllPropertiesToken?.Dispose();
        }
    }
}
