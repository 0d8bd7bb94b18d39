/*
 * Shows the walk's navigable stations as clustered markers, together with the directions, on a
 * Google map page in SelectTargetView's tabs. The MapView is created in OnViewCreated from any
 * saved state, and the fragment's start, resume, pause, stop, low memory, save and destroy steps
 * are forwarded to it. On the first OnMapReady, a cluster set and a directions manager are built
 * and bound to the view model. Map events then show or hide a button that zooms back to the
 * selected marker.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using DranoRio.Droid.Components.UI.Map.Directions;
using DranoRio.Droid.Components.UI.Map.Events;
using DranoRio.Droid.Components.UI.Map.ItemSources.Cluster;
using DranoRio.Droid.Utils.Helpers;
using DranoRio.Framework;
using DranoRio.Models.Interfaces;
using DranoRio.ViewModels.WalkView.Fragments.Target;
using Google.Android.Material.FloatingActionButton;
using Google.Android.Material.Snackbar;
using Java.Lang;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Logging;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Plugin.Color.Platforms.Android;
using System;

namespace DranoRio.Droid.Views.WalkView.Fragments.Target
{
    [Register("DranoRio.Droid.Views.WalkView.Fragments.Target.TargetMapView")]
    [MvxTabLayoutPresentation(
        FragmentHostViewType = typeof(SelectTargetView),
        TabLayoutResourceId = Resource.Id.themedtablayout,
        ViewPagerResourceId = Resource.Id.ViewPager,
        Title = "Karte",
        AddToBackStack = false
    )]
    public class TargetMapView : BaseFragment<TargetMapViewModel>, Android.Gms.Maps.IOnMapReadyCallback
    {
        public static readonly string TAG = nameof(Target.TargetMapView);
        /// <summary>
        /// Key of the bundle holding the MapView's own state; OnSaveInstanceState writes it and
        /// OnViewCreated reads it back.
        /// </summary>
        static readonly string MAPVIEW_BUNDLE_KEY = "MapViewBundleKey";

        private Android.Gms.Maps.MapView _mapView;
        /// <summary>
        /// Set on the first OnMapReady and cleared in OnDestroyView; while it is null, the next
        /// OnMapReady builds the helpers and bindings again.
        /// </summary>
        private Android.Gms.Maps.GoogleMap _map;
        private NavigableClusterSet _markerSet;
        private DirectionsManager _directions;
        private FloatingActionButton _zoomMarkerBtn;

        protected override string Title => string.Empty;
        protected override int FragmentId => Resource.Layout.fragment_targetmap;

        public TargetMapView() { }
        public TargetMapView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public static TargetMapView NewInstance()
        {
            return new TargetMapView();
        }

        public override void OnStart()
        {
            base.OnStart();
            // A MapView must get these lifecycle calls from its host, so each fragment step below
            // is passed on to it.
            _mapView.OnStart();
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            _zoomMarkerBtn = view.FindViewById<FloatingActionButton>(Resource.Id.zoomMarkerBtn);

            // A view made again for this fragment brings its own MapView; the one of the view
            // before is destroyed and released first.
            _mapView?.OnDestroy();
            _mapView?.Dispose();
            _mapView = (Android.Gms.Maps.MapView)view.FindViewById(Resource.Id.mapView);

            // On a first creation there is no saved state, so the MapView is created with a null
            // bundle.
            Bundle mapViewBundle = null;
            if (savedInstanceState != null)
                mapViewBundle = savedInstanceState.GetBundle(MAPVIEW_BUNDLE_KEY);
            _mapView.OnCreate(mapViewBundle);

            // The map is delivered later through OnMapReady, so nothing here can touch the
            // GoogleMap.
            _mapView.GetMapAsync(this);
        }

        public void OnMapReady(Android.Gms.Maps.GoogleMap googleMap)
        {
            if (_map == null)
            {
                _map = googleMap;

                //init disabled marker layer
                _markerSet = new NavigableClusterSet(Activity, _map, Resources.DisplayMetrics.Density, ViewModel.Walk.Navigation.DisabledStations);
                // The directions are drawn in the branding's primary color.
                _directions = new DirectionsManager(_map, 7, MvxColorExtensions.ToNativeColor(ViewModel.Branding.PrimaryColor));

                //attach map events
                AttachMapEvents();

                //binding
                var set = this.CreateBindingSet<TargetMapView, TargetMapViewModel>();
                // From here the marker set and directions follow the view model through bindings;
                // selecting a marker runs SelectedStationChangedCommand.
                set.Bind(_markerSet)
                    .For(m => m.ItemsSource)
                    .To(vm => vm.Walk.Navigation.NavigableStations);

                set.Bind(_markerSet)
                   .For(s => s.SelectionChangedCommand)
                   .To(vm => vm.SelectedStationChangedCommand);

                set.Bind(_directions)
                   .For(d => d.ItemsSource)
                   .To(vm => vm.Directions);

                set.Bind(_map)
                .For(g => g.MyLocationEnabled)
                .To(vm => vm.IsLocationEnabled);
                set.Apply();

                return;
            }
            // When a map is already held, only the event handlers are attached again, and the
            // helpers and bindings are kept.
            AttachMapEvents();
        }

        #region methods

        /// <summary>
        /// Each subscription here has its removal in DetachMapEvents, and a handler added here
        /// needs a matching removal there.
        /// </summary>
        private void AttachMapEvents()
        {
            if (_map != null)
            {
                _map.CameraMove += OnClusterMapChange;
            }

            if (_markerSet != null)
            {
                _markerSet.ClustersChanged += OnClusterMapChange;
                _markerSet.SelectedMarkerChanged += OnClusterMapChange;
                _markerSet.SetItemsAdded += OnMapMarkersAdded;
            }
        }

        private void DetachMapEvents()
        {
            if (_map != null)
            {
                // The location layer is switched off along with removing the handlers.
                _map.MyLocationEnabled = false;
                _map.CameraMove -= OnClusterMapChange;
            }

            if (_markerSet != null)
            {
                _markerSet.ClustersChanged -= OnClusterMapChange;
                _markerSet.SelectedMarkerChanged -= OnClusterMapChange;
                _markerSet.SetItemsAdded -= OnMapMarkersAdded;
            }
        }

        private void ZoomToSelectedMarker(object sender, System.EventArgs e)
        {
            if (_markerSet != null)
            {
                _markerSet.ZoomToSelectedItem();
            }
        }

        /// <summary>
        /// Example: the user pans until the selected station leaves the screen, so
        /// IsSelectedSetItemVisible is false and the button is shown; panning back hides it. Any
        /// exception is logged and swallowed so no error leaves the map event.
        /// </summary>
        private void OnClusterMapChange(object sender, System.EventArgs e)
        {
            try
            {
                if (_markerSet != null && _zoomMarkerBtn != null)
                {
                    if (!_markerSet.IsSelectedSetItemVisible())
                    {
                        _zoomMarkerBtn.Show();
                    }
                    else
                    {
                        _zoomMarkerBtn.Hide();
                    }
                }
            }
            catch (System.Exception ex)
            {
                MvvmCross.Mvx.IoCProvider.Resolve<MvvmCross.Logging.IMvxLog>().ErrorException("NullReference in ClusterMapChange", ex);
            }
        }

        private void OnMapMarkersAdded(object sender, SetItemsEventArgs e)
        {
            if (_markerSet != null)
            {
                // After markers are added, the view model's destination is selected and the camera
                // zooms to the markers, with insets passed along with the display density.
                _markerSet.SelectSetItem(ViewModel.Destination);
                _markerSet.ZoomMarkers(new EdgeInsets(60, 40, 105, 40, Resources.DisplayMetrics.Density), false, false);
            }
        }
        #endregion



        #region Android-Lifecycle
        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);

            // An existing bundle under the key is reused; otherwise a new one is stored first and
            // then filled in place by the MapView.
            Bundle mapViewBundle = outState.GetBundle(MAPVIEW_BUNDLE_KEY);
            if (mapViewBundle == null)
            {
                mapViewBundle = new Bundle();
                outState.PutBundle(MAPVIEW_BUNDLE_KEY, mapViewBundle);
            }

            _mapView.OnSaveInstanceState(mapViewBundle);
        }

        public override void OnResume()
        {
            base.OnResume();
            _mapView.OnResume();

            // attach button event
            _zoomMarkerBtn.Click += ZoomToSelectedMarker;
        }

        public override void OnPause()
        {
            base.OnPause();
            _mapView.OnPause();

            // detach button event
            _zoomMarkerBtn.Click -= ZoomToSelectedMarker;


        }

        public override void OnStop()
        {
            base.OnStop();
            _mapView.OnStop();
        }

        public override void OnLowMemory()
        {
            base.OnLowMemory();
            _mapView.OnLowMemory();
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();

            // Handlers are removed before the map and marker set are disposed, so no event reaches
            // a disposed helper.
            DetachMapEvents();
            _zoomMarkerBtn?.Dispose();
            _zoomMarkerBtn = null;
            _markerSet?.Dispose();
            _markerSet = null;
            _directions?.Dispose();
            _directions = null;
            _map?.Dispose();
            _map = null;
        }


        public override void OnDestroy()
        {

            // The MapView of the last view lives until the fragment is destroyed, not only its
            // view. It is destroyed before base, then released.
            _mapView.OnDestroy();
            base.OnDestroy();

            _mapView?.Dispose();
            _mapView = null;
        }


        #endregion

    }
}
