/*
 * Backs the walk's target map. Prepare creates the directions collection and fetches the route,
 * and the route is fetched again whenever internet access returns. Between ViewCreated and a
 * finishing ViewDestroy, location messages update NFStation, which is the first navigable station
 * whose geofence contains the user. A command then marks that station visited, makes it the
 * destination and asks for the station view. Location permission messages refresh
 * IsLocationEnabled.
 */
using FenbeFen.Plugin.Directions;
using FenbeFen.Plugin.GeoFence;
using DranoRio.Framework.Messages;
using DranoRio.Models.Entities.Stations;
using DranoRio.Services.Interfaces;
using MvvmCross.Commands;
using MvvmCross.IoC;
using MvvmCross.Plugin.Location;
using MvvmCross.Plugin.Messenger;
using System.Collections.ObjectModel;
using System.Linq;
using WalkFragmentsViewEnums = DranoRio.Enumeration.Types.WalkFragmentViews;

namespace DranoRio.ViewModels.WalkView.Fragments.Target
{
    public class TargetMapViewModel : BaseWalkViewModel
    {
        #region -- Private properties --
        /// <summary>
        /// Null whenever the user is outside every navigable station's radius.
        /// </summary>
        private DranoRio.Models.Entities.Stations.Station _nfStation;
        private ObservableCollection<BaseDirectionsResponse> _directions;
        private MvxSubscriptionToken _locationPermissionToken;
        /// <summary>
        /// Incremented by every UpdateDirections call; callbacks compare their captured value with
        /// it.
        /// </summary>
        private int _directionsRequest;
        #endregion

        #region -- Public properties --

        protected MvxSubscriptionToken LocationToken { get; set; }
        public ILocationService LocationService { get; }
        private IDirectionsService DirectionService { get; }
        private IGeoFence GeoFenceService { get; }
        public DranoRio.Models.Entities.Stations.Station NFStation
        {
            get => _nfStation;
            set
            {
                // Location updates arrive often; the check avoids raising IsUserNearStation while
                // the same station stays in range.
                if (_nfStation != value)
                {
                    SetProperty(ref _nfStation, value);
                    RaisePropertyChanged(() => IsUserNearStation);
                }
            }
        }

        public bool IsUserNearStation => NFStation != null;

        public ObservableCollection<BaseDirectionsResponse> Directions
        {
            get => _directions;
            set => SetProperty(ref _directions, value);
        }

        /// <summary>
        /// Re-raised when a LocationAuthorizationChangedMessage arrives.
        /// </summary>
        public bool IsLocationEnabled => LocationService.CurrentPermission == MvxLocationPermission.Granted;

        private MvxSubscriptionToken LocationPermissionToken { get => _locationPermissionToken; set => _locationPermissionToken = value; }
        #endregion

        #region -- Constructor --
        public TargetMapViewModel(IMvxMessenger messenger, ILocationService locationService, IDirectionsService directionsService, IGeoFence geofence) : base(messenger)
        {
            IsNetworkRequired = true;
            LocationService = locationService;
            DirectionService = directionsService;
            GeoFenceService = geofence;
        }
        #endregion

        #region -- Prepare --

        public override void Prepare()
        {
            base.Prepare();
            // The collection must exist before UpdateDirections, which clears it first.
            Directions = new ObservableCollection<BaseDirectionsResponse>();
            UpdateDirections();
        }
        #endregion

        #region -- Publics --
        //COMMANDS --------

        public IMvxCommand<DranoRio.Models.Entities.Stations.Station> SelectedStationChangedCommand
        {
            get
            {
                return new MvxCommand<DranoRio.Models.Entities.Stations.Station>(item =>
                {
                    MvxIoCProvider.Instance
                    .Resolve<IMvxMessenger>()
                    .Publish(new WalkDestinationChangeRequestMessage(this, item, null));
                });
            }
        }

        public IMvxCommand NavigateViewNFStationCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    // Does nothing unless a station is in range.
                    if (IsUserNearStation)
                    {
                        // The station is marked visited and set as Destination before the view
                        // change is published, so the station view sees both.
                        NFStation.IsVisited = true;
                        Destination = NFStation;
                        AnalyticsService.TrackEvent("NFS", "Map", NFStation.Translation.Title, NFStation.Uid);
                        MessengerService.Publish(new WalkViewChangeRequestMessage(this, WalkFragmentsViewEnums.VIEW_TARGET_STATION));
                    }
                });
            }
        }
        #endregion

        #region -- Overrides --
        protected override void OnNetworkStatusChanged(object sender, Xamarin.Essentials.ConnectivityChangedEventArgs e)
        {
            // Other connectivity changes, including a lost connection, leave the current route as
            // it is.
            if (e.NetworkAccess == Xamarin.Essentials.NetworkAccess.Internet)
            {
                UpdateDirections();
            }
        }

        /// <summary>
        /// async void: exceptions from GetRouteAsync are not observed by any caller. Clearing first
        /// means a refetch replaces rather than appends to the old route; parts of an earlier
        /// request still running are dropped.
        /// </summary>
        private async void UpdateDirections()
        {
            Directions.Clear();
            // If a second call makes the counter 2 while the first request is still returning,
            // parts from request 1 compare 1 with 2 and are dropped.
            var request = ++_directionsRequest;
            await DirectionService.GetRouteAsync(Walk, direction =>
            {
                // Null parts are skipped; each accepted part is appended as it arrives.
                if (direction != null && request == _directionsRequest)
                {
                    Directions.Add(direction);
                }
            });
        }

        private void OnLocationChange(LocationMessage tracker)
        {
            // The first station in list order whose radius holds the user's position, or null when
            // none does.
            NFStation = Walk.Navigation.NavigableStations
                .Where(s => GeoFenceService
                .IsInRange(tracker.Location.Latitude, tracker.Location.Longitude, s.Navigation.Location.Coordinate.Latitude, s.Navigation.Location.Coordinate.Longitude, s.Navigation.Settings.Radius))
                .FirstOrDefault();
        }


        private void OnLocationAuthorizationChanged(LocationAuthorizationChangedMessage m)
        {
            RaisePropertyChanged(() => IsLocationEnabled);
        }

        public override void ViewCreated()
        {
            base.ViewCreated();
            // Subscribed on view creation and disposed only on a finishing destroy, so recreations
            // keep them.
            LocationToken = MessengerService.Subscribe<LocationMessage>(OnLocationChange);
            LocationPermissionToken = MvxIoCProvider.Instance.Resolve<IMvxMessenger>().Subscribe<LocationAuthorizationChangedMessage>(OnLocationAuthorizationChanged);

        }
        public override void ViewAppearing()
        {
            base.ViewAppearing();
            // Started on every appearing with fine accuracy; it is stopped only when the view
            // finishes.
            LocationService.Start(new MvxLocationOptions { Accuracy = MvxLocationAccuracy.Fine }, false);
        }


        public override void ViewDestroy(bool viewFinishing = true)
        {
            if (viewFinishing)
            {
                // Stopping location updates first means no new location messages arrive while the
                // tokens are disposed.
                LocationService.Stop();
                LocationToken?.Dispose();
                LocationPermissionToken?.Dispose();
            }
            base.ViewDestroy(viewFinishing);
        }
        #endregion
    }
}
