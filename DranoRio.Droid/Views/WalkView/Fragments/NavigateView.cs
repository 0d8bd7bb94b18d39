/*
 * Shows a map page where the user picks walking or driving and can have the camera follow their
 * position. The map holds destination markers, the user's location and a route, all bound to the
 * view model. OnResume subscribes to DirectionMessage and asks the map fragment for its GoogleMap.
 * OnMapReady then builds the marker set, directions manager and bindings once, and attaches event
 * handlers on every call. OnPause removes those handlers and the subscription, and OnDetach
 * disposes the native wrappers. The follow button stays disabled until a COMPLETED direction
 * message arrives, and a user gesture on the map ends follow mode.
 */
using System;
using Android.Gms.Maps;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.Core.Graphics.Drawable;
using DranoRio.Droid.Components.UI.Map.Directions;
using DranoRio.Droid.Components.UI.Map.ItemSources.Cluster;
using DranoRio.Droid.Utils.Helpers;
using DranoRio.Framework.Messages;
using DranoRio.Models.Entities.Locations;
using DranoRio.Utils.Extensions;
using DranoRio.ViewModels.WalkView.Fragments;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Plugin.Color.Platforms.Android;
using MvvmCross.Plugin.Location;
using MvvmCross.Plugin.Messenger;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace DranoRio.Droid.Views.WalkView.Fragments
{
    [Register("NavigateView")]
    [MvxFragmentPresentation(
        typeof(ViewModels.WalkView.FragmentViewModel),
        Resource.Id.walk_content_frame,
        false,
        Resource.Animation.right_in,
        Resource.Animation.left_out,
        AddToBackStack = false)]
    public class NavigateView
        : BaseFragment<NavigateViewModel>, IOnMapReadyCallback
    {
        public static readonly string TAG = "NavigateView";
        private AndroidX.AppCompat.Widget.Toolbar Toolbar { get; set; }
        private Google.Android.Material.FloatingActionButton.FloatingActionButton FollowBtn { get; set; }
        /// <summary>
        /// Created once in OnMapReady, together with _directions and _gmap, and reused on every
        /// later resume.
        /// </summary>
        private NavigableClusterSet _markerSet;
        private DirectionsManager _directions;
        private GoogleMap _gmap;
        /// <summary>
        /// Becomes true only through the success callback of ZoomToUserLocation;
        /// OnUserLocationUpdate moves the camera only while it is true.
        /// </summary>
        private bool IsFollowEnabled { get; set; }
        /// <summary>
        /// Kept from OnCreateOptionsMenu so that OnOptionsItemSelected can reach the transport item
        /// that was not tapped.
        /// </summary>
        private IMenu Menu { get; set; }
        /// <summary>
        /// Held from OnResume to OnPause; disposing it in OnPause ends the DirectionMessage
        /// subscription.
        /// </summary>
        private MvxSubscriptionToken _directionProgressChange;

        protected override string Title => "NavigatStation".Localize("", "BaseWalkViewModel");
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            FollowBtn = view.FindViewById<Google.Android.Material.FloatingActionButton.FloatingActionButton>(Resource.Id.follow_toggle);
            // OnDirectionProgressChange enables the button when directions report COMPLETED.
            FollowBtn.Enabled = false;

            Toolbar = view.FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.navigate_toolbar);
            // Makes the host call OnCreateOptionsMenu and OnPrepareOptionsMenu for this fragment.
            HasOptionsMenu = true;
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);

            var fragmentView = Activity as FragmentView;
            // Locks the page to portrait and gives the host activity this fragment's toolbar.
            fragmentView.RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            fragmentView.SetToolbar(Toolbar);
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            inflater.Inflate(Resource.Menu.walk_transport, menu);
            Menu = menu;
            base.OnCreateOptionsMenu(menu, inflater);
        }
        /// <summary>
        /// Sets the initial look on every menu preparation: the item with id action_transport_walk
        /// is drawn at full alpha (255) and the one with id action_transport_car is dimmed (125).
        /// </summary>
        public override void OnPrepareOptionsMenu(IMenu menu)
        {
            using (IMenuItem walk = menu.FindItem(Resource.Id.action_transport_walk))
            {
                using (IMenuItem car = menu.FindItem(Resource.Id.action_transport_car))
                {
                    car.SetIcon(DrawableCompat.Wrap(AndroidX.AppCompat.Content.Res.AppCompatResources.GetDrawable(Activity, Resource.Mipmap.ic_transport_car_foreground)));
                    car.Icon.Alpha = 125;
                    car.SetTitle("TransportCar".Localize("", "NavigateViewModel"));

                    walk.SetIcon(DrawableCompat.Wrap(AndroidX.AppCompat.Content.Res.AppCompatResources.GetDrawable(Activity, Resource.Mipmap.ic_transport_walk_foreground)));
                    walk.Icon.Alpha = 255;
                    walk.SetTitle("TransportWalking".Localize("", "NavigateViewModel"));
                }
            }
            base.OnPrepareOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Returning false leaves the tap unhandled, so the transport and the icon alphas stay
            // as they were while the view model is busy.
            if (ViewModel.IsBusy)
                return false;

            // The tapped item goes to full alpha and the other item is dimmed. For example,
            // tapping car sets Transport to DRIVING as an int, car to 255 and walk to 125.
            // OnPrepareOptionsMenu resets these alphas the next time the menu is prepared.
            if (item.ItemId == Resource.Id.action_transport_walk)
            {
                ViewModel.Transport = (int)FenbeFen.Plugin.Directions.Enums.TransportType.WALKING;
                item.Icon.Alpha = 255;

                using (IMenuItem car = Menu.FindItem(Resource.Id.action_transport_car))
                {
                    car.Icon.Alpha = 125;
                }
            }
            else if (item.ItemId == Resource.Id.action_transport_car)
            {
                ViewModel.Transport = (int)FenbeFen.Plugin.Directions.Enums.TransportType.DRIVING;
                item.Icon.Alpha = 255;

                using (IMenuItem walk = Menu.FindItem(Resource.Id.action_transport_walk))
                {
                    walk.Icon.Alpha = 125;
                }
            }

            return base.OnOptionsItemSelected(item);
        }
        
        protected override int FragmentId => Resource.Layout.fragment_walk_navigate;
        
        public static NavigateView NewInstance() => new NavigateView();

        public void OnMapReady(GoogleMap googleMap)
        {
            // _gmap is null only on the first callback. Later resumes call GetMapAsync again and
            // take the else branch, which reattaches the handlers OnPause removed without
            // rebuilding the objects or bindings.
            if(_gmap is null)
            {
                _gmap = googleMap;
                _gmap.UiSettings.MyLocationButtonEnabled = false;

                _markerSet = new NavigableClusterSet(Activity, googleMap, Resources.DisplayMetrics.Density);
                // Each inset is given the display density along with its four values.
                _markerSet.MapBounds = new EdgeInsets(150,50,50,50, Resources.DisplayMetrics.Density);
                _markerSet.UIMapBounds = new EdgeInsets(85, 0, 0, 0, Resources.DisplayMetrics.Density);
                // The route is drawn in the branding primary color, converted to an Android color.
                _directions = new DirectionsManager(googleMap, 7, ViewModel.Branding.PrimaryColor.ToNativeColor());

                AttachMapEvents();

                // Built only in the first-time branch, so each binding is applied once. The
                // bindings feed the location layer, the destination markers, the user location and
                // the route.
                MvxFluentBindingDescriptionSet<NavigateView, NavigateViewModel> set = this.CreateBindingSet<NavigateView, NavigateViewModel>();

                set.Bind(_gmap)
                    .For(g => g.MyLocationEnabled)
                    .To(vm => vm.IsLocationEnabled);

                set.Bind(_markerSet)
                    .For(m => m.ItemsSource)
                    .To(vm => vm.Destinations);

                set.Bind(_markerSet)
                    .For(m => m.UserLocation)
                    .To(vm => vm.UserLocation);

                set.Bind(_directions)
                    .For(d => d.ItemsSource)
                    .To(vm => vm.Directions);

                set.Apply();
            } 
            else
                AttachMapEvents();

        }

        private void AttachMapEvents()
        {
            _markerSet.SetItemsWithUserLocationInitialized += OnMapItemsInitialized;
            _markerSet.UserLocationUpdated += OnUserLocationUpdate;

            _gmap.CameraMoveStarted += OnCameraMoveStarted;

            FollowBtn.Click += OnFollowToggle;

            // Turns the location layer back on after OnPause; the binding is not told of a resume.
            _gmap.MyLocationEnabled = ViewModel.IsLocationEnabled;
        }

        /// <summary>
        /// Fits the camera to the markers once the items and the user location have both been set.
        /// </summary>
        private void OnMapItemsInitialized(object sender, GoogleMap e)
            => _markerSet.ZoomMarkers();

        private void OnDirectionProgressChange(DirectionMessage m)
        {
            // Other states leave the button unchanged, and nothing here disables it again.
            if (m.State == Enumeration.Enums.DirectionProgressState.COMPLETED)
            {
                FollowBtn.Enabled = true;
            }
        }

        /// <summary>
        /// If following, stops and zooms back to all markers with ZoomMarkers(true); otherwise
        /// starts following.
        /// </summary>
        private void OnFollowToggle(object sender, EventArgs e)
        {
            if(IsFollowEnabled)
            {
                DisableFollow();
                _markerSet.ZoomMarkers(true);
                return;
            }
            EnableFollow();
        }
        private void EnableFollow()
        {
            // On Lollipop and later, the background and image tint lists give the active look;
            // older versions tint the wrapped drawable.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                FollowBtn.BackgroundTintList = AndroidX.Core.Content.ContextCompat.GetColorStateList(Activity, Resource.Color.material_gray_850);
                FollowBtn.ImageTintList = AndroidX.Core.Content.ContextCompat.GetColorStateList(Activity, Resource.Color.mtrl_fab_icon_text_color);
            }
            else
                //V17
                DrawableCompat.SetTintList(DrawableCompat.Wrap(FollowBtn.Drawable), AndroidX.Core.Content.ContextCompat.GetColorStateList(Activity, Resource.Color.material_gray_850));

            // The flag is set only when zooming to the user succeeds; on failure DisableFollow
            // restores the inactive look. Location updates that arrive before the callback are
            // ignored.
            _markerSet.ZoomToUserLocation(() => IsFollowEnabled = true, () => DisableFollow());
        }
        private void DisableFollow()
        {
            // Cleared first so OnUserLocationUpdate stops moving the camera at once.
            IsFollowEnabled = false;

            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                FollowBtn.BackgroundTintList = AndroidX.Core.Content.ContextCompat.GetColorStateList(Activity, Resource.Color.mtrl_fab_icon_text_color);
                FollowBtn.ImageTintList = AndroidX.Core.Content.ContextCompat.GetColorStateList(Activity, Resource.Color.mtrl_btn_bg_color_selector);
            }
            else   
                DrawableCompat.SetTintList(DrawableCompat.Wrap(FollowBtn.Drawable), AndroidX.Core.Content.ContextCompat.GetColorStateList(Activity, Resource.Color.mtrl_btn_bg_color_selector));
        }
        private void OnUserLocationUpdate(object sender, Coordinate userLocation)
        {
            if (!IsFollowEnabled)
                return;

            // Starts from the current camera position, so zoom and tilt are kept. Only the target
            // changes, and the bearing too when a heading is present; with no heading the previous
            // bearing stays.
            var cameraPosition = Android.Gms.Maps.Model.CameraPosition.InvokeBuilder(_gmap.CameraPosition);
            cameraPosition.Target(new Android.Gms.Maps.Model.LatLng(userLocation.Latitude, userLocation.Longitude));
            if (userLocation.Heading.HasValue)
                    cameraPosition.Bearing((float)userLocation.Heading.Value);

            _gmap.AnimateCamera(CameraUpdateFactory.NewCameraPosition(cameraPosition.Build()));
        }
        private void OnCameraMoveStarted(object sender, GoogleMap.CameraMoveStartedEventArgs e)
        {
            switch (e.Reason)
            {
                // Only a user gesture ends follow mode. Moves started by AnimateCamera in
                // OnUserLocationUpdate have a different reason, so follow updates do not cancel
                // themselves.
                case GoogleMap.OnCameraMoveStartedListener.ReasonGesture:
                    {
                        DisableFollow();
                        break;
                    }
            }
        }
        public override void OnResume()
        {
            base.OnResume();
            // A new subscription on each resume, matched by the Dispose in OnPause.
            _directionProgressChange = Mvx.IoCProvider.Resolve<IMvxMessenger>().Subscribe<DirectionMessage>(OnDirectionProgressChange);

            // OnMapReady runs later with this fragment as the callback; the using disposes only
            // the managed wrapper that JavaCast returned.
            using (var supportMapFragment = ChildFragmentManager.FindFragmentById(Resource.Id.navigate_map).JavaCast<SupportMapFragment>())
            {
                supportMapFragment.GetMapAsync(this);
            }
        }

        public override void OnPause()
        {
            base.OnPause();
            _directionProgressChange?.Dispose();

            // _gmap is still null if the map never became ready; in that case no handlers were
            // attached.
            if (_gmap is not null)
            {
                // Turns off the location layer while paused. AttachMapEvents turns it back on from
                // IsLocationEnabled.
                _gmap.MyLocationEnabled = false;

                _gmap.CameraMoveStarted -= OnCameraMoveStarted;

                _markerSet.SetItemsWithUserLocationInitialized -= OnMapItemsInitialized;
                _markerSet.UserLocationUpdated -= OnUserLocationUpdate;


                FollowBtn.Click -= OnFollowToggle;
            }

        }

        public override void OnDetach()
        {
            // Releases the managed wrappers of views and map objects held by this fragment before
            // detaching.
            Toolbar?.Dispose();
            Menu?.Dispose();

            FollowBtn?.Dispose();

            _markerSet?.Dispose();
            _directions?.Dispose();

            _gmap?.Dispose();

            base.OnDetach();
        }

    }
}
