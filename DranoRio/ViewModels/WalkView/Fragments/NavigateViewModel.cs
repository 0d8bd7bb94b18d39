using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Shiny;
using FenbeFen.Plugin.Directions;
using FenbeFen.Plugin.Directions.Enums;
using FenbeFen.Plugin.GeoFence;
using FenbeFen.Plugin.IdleTimer;
using Xamarin.Essentials;
using DranoRio.Enumeration;
using DranoRio.Framework.Messages;
using DranoRio.Models.Entities.Locations;
using DranoRio.Models.Entities.Stations;
using DranoRio.Services.Interfaces;
using DranoRio.Utils.Extensions;
using MvvmCross.Plugin.Location;
using MvvmCross.Plugin.Messenger;
using DranoRio.ViewModels.WalkView.Fragments.Target;
using WalkFragmentViews = DranoRio.Enumeration.Types.WalkFragmentViews;

namespace DranoRio.ViewModels.WalkView.Fragments
{
    /// <summary>
    /// Routes the user from the last known location to the current destination, and switches to the
    /// target station view once the user is inside the destination's geofence radius.
    /// </summary>
    public class NavigateViewModel : BaseWalkViewModel
    {
        public NavigateViewModel(ILocationService locationService, IGeoFence geofence, IIdleTimer idleTimer, IMvxMessenger messenger, IDirectionsService directionsService) : base(messenger)
        {
            IsNetworkRequired = true;
            LocationService = locationService;
            GeoFenceService = geofence;
            DirectionsService = directionsService;
            IdleTimer = idleTimer;
            // Both start true so the first location fix loads a route, and a load is allowed even
            // before a connection is confirmed.
            IsDirectionOutdated = IsDirectionLoadableWithoutConnection = true;
        }

        #region private variables

        private BaseDirectionsResponse _direction;
        private Coordinate _lastLocation;
        private int _transport;

        #endregion

        #region Variables

        /// <summary>
        ///     Gets or sets the location token.
        /// </summary>
        /// <value>The location token.</value>
        private MvxSubscriptionToken LocationToken { get; set; }

        /// <summary>
        ///     Gets or sets the location permission token.
        /// </summary>
        /// <value>The location permission token.</value>
        private MvxSubscriptionToken LocationPermissionToken { get; set; }

        /// <summary>
        ///     Gets the location service.
        /// </summary>
        /// <value>The location service.</value>
        public ILocationService LocationService { get; }

        /// <summary>
        ///     Gets the directions service.
        /// </summary>
        /// <value>The directions service.</value>
        private IDirectionsService DirectionsService { get; }

        /// <summary>
        ///     Gets the geo fence service.
        /// </summary>
        /// <value>The geo fence service.</value>
        private IGeoFence GeoFenceService { get; }

        /// <summary>
        /// Gets the idle timer.
        /// </summary>
        /// <value>The idle timer.</value>
        private IIdleTimer IdleTimer { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is not updated.
        /// </summary>
        /// <value><c>true</c> if this instance is not updated; otherwise, <c>false</c>.</value>
        public bool IsDirectionOutdated { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this instance is direction loadable without connection.
        /// </summary>
        /// <value><c>true</c> if this instance is direction loadable without connection; otherwise, <c>false</c>.</value>
        public bool IsDirectionLoadableWithoutConnection { get; private set; }

        /// <summary>Gets a value indicating whether this instance is location enabled.</summary>
        /// <value><c>true</c> if this instance is location enabled; otherwise, <c>false</c>.</value>
        public bool IsLocationEnabled => LocationService.CurrentPermission == MvxLocationPermission.Granted;

        /// <summary>
        ///     Gets the directions.
        /// </summary>
        /// <value>The directions.</value>
        public ObservableCollection<BaseDirectionsResponse> Directions =>
            _direction != null ? new ObservableCollection<BaseDirectionsResponse> { _direction } : null;

        /// <summary>
        ///     Gets the destinations.
        /// </summary>
        /// <value>The destinations.</value>
        public ObservableCollection<DranoRio.Models.Entities.Stations.Station> Destinations =>
            new ObservableCollection<DranoRio.Models.Entities.Stations.Station> { Destination };

        /// <summary>
        ///     Gets or sets the direction.
        /// </summary>
        /// <value>The direction.</value>
        public BaseDirectionsResponse Direction
        {
            get => _direction;
            // Directions and the two accessibility strings are derived from this field, so they
            // are re-raised together here.
            set
            {
                _direction = value;
                RaisePropertyChanged(() => Direction);
                RaisePropertyChanged(() => Directions);
                RaisePropertyChanged(() => EstimatedTimeAccessibility);
                RaisePropertyChanged(() => DistanceAccessibility);
            }
        }

        /// <summary>
        ///     Gets or sets the last location.
        /// </summary>
        /// <value>The last location.</value>
        public Coordinate UserLocation
        {
            get => _lastLocation;
            set
            {
                _lastLocation = value;
                RaisePropertyChanged(() => UserLocation);
            }
        }

        /// <summary>
        ///     Determines which service should be used for generation the url.
        /// </summary>
        /// <value>The service.</value>
        public int Transport
        {
            get => _transport;
            set
            {
                _transport = value;
                // A new transport type makes the current route invalid, so it is marked outdated
                // before the reload.
                IsDirectionOutdated = true;

                UpdateDirection();
                RaisePropertyChanged(() => Transport);
            }
        }

        public string EstimatedTimeAccessibility => Direction != null ? "EstimatedTimeAccessibility".Localize("", "NavigateViewModel", Direction.PrettyEstimatedTime) : null;

        public string DistanceAccessibility => Direction != null ? "DistanceAccessibility".Localize("", "NavigateViewModel", Direction.PrettyDistance) : null;

        #endregion

        #region Callbacks

        /// <summary>
        ///     Called when [location change].
        /// </summary>
        /// <param name="tracker">The tracker.</param>
        private async void OnLocationChange(LocationMessage tracker)
        {
            // The fix is stored before the range check, because UpdateDirection routes from this
            // stored value.
            UserLocation = tracker.Location;

            if (GeoFenceService.IsInRange(
                tracker.Location.Latitude,
                tracker.Location.Longitude,
                Destination.Navigation.Location.Coordinate.Latitude,
                Destination.Navigation.Location.Coordinate.Longitude,
                Destination.Navigation.Settings.Radius
            ))
            {
                // The short delay happens before the station is marked visited and the view switch
                // is requested; each later fix still in range repeats these steps.
                await Task.Delay(500);

                Destination.IsVisited = true;

                AnalyticsService.TrackEvent(
                    "Navigation",
                    "Complete",
                    Destination.Translation.Title,
                    Destination.Uid
                );

                MessengerService.Publish(new WalkViewChangeRequestMessage(this, WalkFragmentViews.VIEW_TARGET_STATION));
            }
            else
            {
                // Once a route is outdated it stays outdated; otherwise it becomes outdated only
                // when the user is more than 200 from the loaded route.
                IsDirectionOutdated =
                    IsDirectionOutdated || Direction != null &&
                    !Direction.IsLocationCloseToRoute(
                        new FenbeFen.Plugin.Directions.Request.MapLocation(UserLocation.Latitude, UserLocation.Longitude),
                        200);

                UpdateDirection();
            }
        }

        /// <summary>
        ///     Called when [location permission change].
        /// </summary>
        /// <param name="message">The permission change.</param>
        private void OnLocationPermissionChange(LocationAuthorizationChangedMessage message)
        {
            RaisePropertyChanged(() => IsLocationEnabled);

            // Only a grant triggers a reload; the route can still be outdated from earlier fixes
            // that could not load it.
            if (message.Permission == MvxLocationPermission.Granted)
            {
                UpdateDirection();
            }
        }

        /// <summary>
        ///     On network status changed.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments.</param>
        protected override void OnNetworkStatusChanged(object sender, ConnectivityChangedEventArgs e)
        {
            base.OnNetworkStatusChanged(sender, e);

            // Regaining internet retries a route load that was skipped or failed while offline.
            if (e.NetworkAccess == NetworkAccess.Internet)
            {
                UpdateDirection();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        ///     Updates the direction.
        /// </summary>
        private void UpdateDirection()
        {
            // Nothing happens until there is a location fix and the route is outdated. Without a
            // connection, a load is tried only if the last offline attempt did not fail.
            if (_lastLocation != null && IsDirectionOutdated)
            {
                if (Connectivity.NetworkAccess != NetworkAccess.Internet && !IsDirectionLoadableWithoutConnection)
                {
                    return;
                }

                // The flag is cleared before the asynchronous request, so fixes that arrive while
                // it runs do not start duplicate requests.
                IsDirectionOutdated = false;
                IsBusy = true;

                MessengerService.Publish(new DirectionMessage(this, Enums.DirectionProgressState.LOADING));

                DirectionsService.RouteToAsync(_lastLocation, Destination, direction =>
                {
                    IsBusy = false;

                    if (direction != null)
                    {
                        Direction = direction;
                        IsDirectionLoadableWithoutConnection = true;

                        MessengerService.Publish(new DirectionMessage(this, Enums.DirectionProgressState.COMPLETED));
                    }
                    else
                    {
                        // A failed offline load stops later offline attempts until the route is
                        // reloaded. The route stays outdated so the next trigger retries it.
                        if (Connectivity.NetworkAccess != NetworkAccess.Internet)
                        {
                            ShowNetworkWarning(0);
                            IsDirectionLoadableWithoutConnection = false;
                        }

                        IsDirectionOutdated = true;
                    }
                }, (TransportType)Transport);
            }
        }

        #endregion

        protected override void TrackView()
        {
            AnalyticsService.TrackPage(
                "Navigation",
                $"/walks/{Walk.Slug}/{Walk.Translation.Locale}/navigation");
        }

        public override void ViewCreated()
        {
            base.ViewCreated();

            // Subscriptions are made when the view is created and disposed only when the view is
            // finishing, so they stay active across disappear and appear cycles; a recreated view
            // replaces the ones it kept.
            LocationToken?.Dispose();
            LocationPermissionToken?.Dispose();
            LocationToken = MessengerService.Subscribe<LocationMessage>(OnLocationChange);
            LocationPermissionToken = MessengerService.Subscribe<LocationAuthorizationChangedMessage>(OnLocationPermissionChange);
        }

        public override void ViewAppearing()
        {
            base.ViewAppearing();

            // Fine accuracy is requested each time the view appears, because arrival is judged
            // against the geofence radius.
            LocationService.Start(new MvxLocationOptions { Accuracy = MvxLocationAccuracy.Fine }, true);
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();

            // The idle timer is turned off while the route is shown and turned back on in
            // ViewDisappearing.
            IdleTimer.Disable();
        }

        public override void ViewDisappearing()
        {
            base.ViewDisappearing();

            IdleTimer.Activate();
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            // When the view is not finishing, tracking and subscriptions are kept so the view can
            // be recreated.
            if(viewFinishing)
            {
                LocationService.Stop();

                LocationToken?.Dispose();
                LocationPermissionToken?.Dispose();
            }

            base.ViewDestroy(viewFinishing);
        }
    }
}
