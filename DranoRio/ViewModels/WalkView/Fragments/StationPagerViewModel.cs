/*
 * Shows one station of the walk at a time and moves between stations with wrap-around paging. It
 * subscribes in its constructor to page change, destination localization and station tab messages,
 * and disposes the subscriptions only when the view is finishing. Prepare sets CurrentIndex from
 * the destination's position in the walk's stations. Every page change resets the tab to
 * information, publishes the new destination, marks the station viewed, raises the dependent
 * properties and navigates to the station detail view model. Backward paging is refused when the
 * previous station (with wrap-around) is in the walk's disabled list.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using DranoRio.Framework.Messages;
using DranoRio.Enumeration;
using DranoRio.Framework.Navigation.Parameters;
using DranoRio.Models.Entities.Stations;
using DranoRio.ViewModels.WalkView.Fragments.Station;
using DranoRio.Utils.Extensions;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using MvvmCross.Plugin.Messenger;
using Acr.UserDialogs;
using WalkFragmentViews = DranoRio.Enumeration.Types.WalkFragmentViews;

namespace DranoRio.ViewModels.WalkView.Fragments
{
    public class StationPagerViewModel : BaseWalkViewModel
    {
        public StationPagerViewModel(IMvxMessenger messenger) : base(messenger) {
            IsNetworkRequired = true;

            // Subscribing here instead of in a view lifecycle method means messages are handled
            // from construction until a finishing ViewDestroy, even while the view is hidden.
            PageChangeRequestToken = messenger.Subscribe<StationViewPageChangeMessage>(OnPageChangeRequest);
            TargetLocalizationChangedToken = messenger.Subscribe<DestinationLocalizationChangedMessage>(OnTargetLocalizationChanged);
            StationTabChangeRequestToken = messenger.Subscribe<StationViewChangeRequestMessage>(OnStationTabChangeRequest);
        }

        #region Variables

        private MvxSubscriptionToken PageChangeRequestToken { get; }
        private MvxSubscriptionToken StationTabChangeRequestToken { get; }
        private MvxSubscriptionToken TargetLocalizationChangedToken { get; }

        public ObservableCollection<DranoRio.Models.Entities.Stations.Station> Stations => Walk.Stations;

        public int CurrentIndex { get; private set; }

        /// <summary>
        /// Relies on CurrentIndex being a valid position, which Prepare sets from the destination's
        /// index in Stations.
        /// </summary>
        public DranoRio.Models.Entities.Stations.Station CurrentViewedStation => Stations[CurrentIndex];

        public bool IsWalkCompleted => Walk.Navigation.IsCompleted;

        public bool IsNavigationEnabled => IsWalkNavigationEnabled && CurrentViewedStation.Navigation.Settings.IsNavigationEnabled;

        public bool IsPreviousStationDisabled
        {
            get
            {
                // Wraps to the last station, so with 5 stations and index 0 the previous one
                // checked is index 4.
                var previousStation = CurrentIndex - 1;

                if (previousStation < 0)
                {
                    previousStation = Stations.Count - 1;
                }

                // Stations are matched to the disabled list by Uid, not by reference.
                return Walk.Navigation.DisabledStations.Count(s => s.Uid == Stations[previousStation].Uid) > 0;
            }
        }

        private Enums.StationViewTabBarItem _currentSelectedStationTab = Enums.StationViewTabBarItem.INFORMATION;
        public Enums.StationViewTabBarItem CurrentSelectedStationTab
        {
            get => _currentSelectedStationTab;
            set
            {
                SetProperty(ref _currentSelectedStationTab, value);
                // ControlsVisible depends on the tab but is computed, so it has to be raised by
                // hand.
                RaisePropertyChanged(() => ControlsVisible);
            }
        }

        public bool ControlsVisible => _currentSelectedStationTab == Enums.StationViewTabBarItem.INFORMATION;

        #endregion

        #region Callbacks

        /// <summary>
        ///     Called when [target localization changed].
        /// </summary>
        /// <param name="request">The request.</param>
        protected virtual async void OnTargetLocalizationChanged(DestinationLocalizationChangedMessage request)
        {
            // Resets the tab before navigating so the reloaded station opens on information.
            CurrentSelectedStationTab = Enums.StationViewTabBarItem.INFORMATION;
            await NavigateToStation();
        }

        #endregion


        /// <summary>
        ///     Prepare this instance.
        /// </summary>
        public override void Prepare()
        {
            base.Prepare();

            // Must run before anything reads CurrentViewedStation.
            CurrentIndex = Stations.IndexOf(Destination);

            SetDestinationViewedState();
        }

        private void SetDestinationViewedState()
        {
            // Marks the station viewed, then raises the properties that depend on the current
            // index, including the command property so bindings fetch a fresh command.
            CurrentViewedStation.IsViewed = true;

            RaisePropertyChanged(() => IsNavigationEnabled);
            RaisePropertyChanged(() => NavigateTargetStationCommand);
            RaisePropertyChanged(() => IsWalkCompleted);
            RaisePropertyChanged(() => IsPreviousStationDisabled);
        }

        #region Callbacks

        /// <summary>
        ///     Called when [page change request].
        /// </summary>
        /// <param name="m">The m.</param>
        private async void OnPageChangeRequest(StationViewPageChangeMessage m)
        {
            // Only backward moves are blocked; forward paging is never refused.
            if (!m.IsForward && IsPreviousStationDisabled)
            {
                return;
            }

            var index = CurrentIndex;

            // Wraps both ways: with 5 stations, forward from index 4 gives 5 and becomes 0, and
            // back from 0 gives -1 and becomes 4.
            index += m.IsForward ? 1 : -1;

            if (index < 0)
            {
                index = Stations.Count - 1;
            }

            if (index >= Stations.Count)
            {
                index = 0;
            }

            CurrentIndex = index;
            CurrentSelectedStationTab = Enums.StationViewTabBarItem.INFORMATION;

            // The new destination is published before the station is marked viewed and the view
            // navigates.
            MessengerService.Publish(new WalkDestinationChangeRequestMessage(this, CurrentViewedStation));

            SetDestinationViewedState();

            await NavigateToStation();
        }

        protected virtual void OnStationTabChangeRequest(StationViewChangeRequestMessage request)
        {
            // An audio tab request is ignored and keeps the current tab, so the visible controls
            // do not change for audio.
            if (request.Request != Enums.StationViewTabBarItem.AUDIO)
            {
                CurrentSelectedStationTab = request.Request;
            }
        }

        #endregion

        #region Commands

        public IMvxCommand NavigateToRoadmapCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    if (Walk.Navigation.Settings.IsNavigationEnabled)
                    {
                        // Publishes only when walk navigation is enabled; otherwise the command
                        // does nothing.
                        Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new WalkViewChangeRequestMessage(this, WalkFragmentViews.SHOW_ROADMAP));
                    }
                });
            }
        }

        public IMvxAsyncCommand NavigateToStationCommand
        {
            get
            {
                return new MvxAsyncCommand(NavigateToStation);
            }
        }

        public IMvxCommand GoToPreviousStationCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    // Calls the handler directly instead of publishing, so the disabled-previous
                    // check still applies.
                    OnPageChangeRequest(new StationViewPageChangeMessage(this, false));
                });
            }
        }

        public IMvxCommand GoToNextStationCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    OnPageChangeRequest(new StationViewPageChangeMessage(this, true));
                });
            }
        }

        public IMvxAsyncCommand WalkCompletedCommand
        {
            get
            {
                return new MvxAsyncCommand(async () =>
                {
                    // The completion view is requested only when the user confirms the dialog.
                    if (
                        await Mvx.IoCProvider.Resolve<IUserDialogs>().ConfirmAsync(
                            new ConfirmConfig
                            {
                                Message = "WalkCompletedBody".Localize("", "StationViewModel"),
                                OkText = "ActionYes".Localize(),
                                CancelText = "ActionNo".Localize(),
                                Title = "WalkCompletedTitle".Localize("", "StationViewModel")
                            }
                        )
                    )
                    {
                        Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new WalkViewChangeRequestMessage(this, WalkFragmentViews.WALK_COMPLETED));
                    }
                });
            }
        }

        #endregion

        private async Task NavigateToStation()
        {
            // The page path ends with a slug generated from the station title, so two stations
            // with the same title share one path.
            AnalyticsService.TrackPage(
                Walk.Translation.Title + ": " + CurrentViewedStation.Translation.Title,
                $"/walks/{Walk.Slug}/{Walk.Translation.Locale}/stations/{CurrentViewedStation.Translation.Title.GenerateSlug()}");

            await NavigationService.Navigate<StationViewModel, StationDetailViewParameters>(new StationDetailViewParameters(CurrentViewedStation, Walk.Navigation.Settings.IsNavigationEnabled));
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            // Subscriptions are kept when the view is recreated, because they were made in the
            // constructor and could not be made again.
            if(viewFinishing)
            {
                PageChangeRequestToken?.Dispose();
                TargetLocalizationChangedToken?.Dispose();
                StationTabChangeRequestToken?.Dispose();
            }

            base.ViewDestroy(viewFinishing);
        }
    }
}
