/*
 * Shows search results on a Google map in a portrait-only activity whose up navigation leads to
 * the start view. Each resume asks the map fragment for its map. The first callback stores the
 * map, builds the radius overlay and the clustered marker set, and binds them and the map's
 * location layer to the view model. Later callbacks only restore the location layer that OnPause
 * switched off. The view model can ask for a marker re-zoom through an interaction bound one way
 * to UpdateInteraction, and the filter menu item forwards to the view model's filter command.
 */
using Acr.UserDialogs;
using Android.App;
using Android.Graphics;
using Android.Gms.Maps;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Core.Content;
using FenbeFen.Libraries.Droid.Compat;
using DranoRio.Droid.Components.UI.Map.ItemSources.Cluster;
using DranoRio.Droid.Components.UI.Map.Overlays;
using DranoRio.Utils.Extensions;
using DranoRio.ViewModels.Search;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Plugin.Color.Platforms.Android;
using MvvmCross.ViewModels;
using System;

namespace DranoRio.Droid.Views.Search
{
    [Activity(ParentActivity = typeof(Main.StartView), ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
    public class MapSearchView : BaseView<MapSearchViewModel>, IOnMapReadyCallback
    {
        #region Variables
        /// <summary>
        /// Null until the first OnMapReady; that null check decides whether the one-time setup and
        /// bindings run or only the location layer is restored.
        /// </summary>
        private GoogleMap _gmap;
        private NavigableClusterSet _markerSet;
        private LocationRadiusOverlay _mapRadiusOverlay;
        private IMvxInteraction<bool> _updateInteraction;
        #endregion

        #region Properties
        private ProgressBar BusyIndicator { get; set; }
        public IMvxInteraction<bool> UpdateInteraction
        {
            get => _updateInteraction;
            // Moving the Requested handler from the old interaction to the new one means an
            // interaction replaced by the binding no longer triggers a re-zoom here.
            set
            {
                if (_updateInteraction != null)
                    _updateInteraction.Requested -= OnUpdateInteraction;

                _updateInteraction = value;
                _updateInteraction.Requested += OnUpdateInteraction;
            }
        }
        #endregion

        #region Methods
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Title = "PageTitle".Localize("MapSearchViewModel").ToLower();
            SetContentView(Resource.Layout.activity_mapsearch);

            using (var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar))
            {
                SetSupportActionBar(toolbar);
            }
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowTitleEnabled(false);

            BusyIndicator = FindViewById<ProgressBar>(Resource.Id.busyIndicator);
            // The busy indicator is tinted with the app's accent colour resolved for this context.
            BusyIndicator.SetProgressBarTint(new Color(ContextCompat.GetColor(this, Resource.Color.colorAccent)));
        }
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.search_menu, menu);
            return true;
        }
        public override bool OnPrepareOptionsMenu(IMenu menu)
        {
            //provide accessibility for option menu
            using (var item = menu.FindItem(Resource.Id.searchFilter))
            {
                // The title is set each time the menu is prepared, so the filter item carries
                // localized text that accessibility services can read.
                item.SetTitle("SearchSettingsBtn".Localize("Accessibility"));
            }

            return base.OnPrepareOptionsMenu(menu);
        }
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.searchFilter:
                    {
                        ViewModel.NavigateFilterCommand.Execute();
                        // Returning true marks the item as handled, so the base class does not
                        // process the filter selection as well.
                        return true;
                    }
                default: return base.OnOptionsItemSelected(item);
            }
        }
        public void OnMapReady(GoogleMap googleMap)
        {
            //setup GoogleMap once
            if (_gmap != null)
            {
                // Back from OnPause, which turned the location layer off; the binding is not told.
                _gmap.MyLocationEnabled = ViewModel.IsLocationEnabled;
                return;
            }
            _gmap = googleMap;

            //add integration for location-radius on map
            _mapRadiusOverlay = new LocationRadiusOverlay(_gmap, ViewModel.Branding.PrimaryColor.ToNativeColor());

            //prepare cluster stuff
            _markerSet = new NavigableClusterSet(this, _gmap, Resources.DisplayMetrics.Density, null);

            //define bindings
            var set = this.CreateBindingSet<MapSearchView, MapSearchViewModel>();

            set.Bind(_markerSet).For(m => m.ItemsSource).To(vm => vm.Walks);
            set.Bind(_markerSet).For(m => m.UserLocation).To(vm => vm.UserLocation);
            // Marker selection changes are routed to the view model's SelectedItemChangedCommand.
            set.Bind(_markerSet).For(m => m.SelectionChangedCommand).To(vm => vm.SelectedItemChangedCommand);

            set.Bind(_mapRadiusOverlay).For(m => m.Location).To(vm => vm.UserLocation);
            set.Bind(_mapRadiusOverlay).For(m => m.Radius).To(vm => vm.Radius);
            // While bound, the location layer follows IsLocationEnabled; OnPause and the later
            // OnMapReady calls also write it directly.
            set.Bind(_gmap).For(g => g.MyLocationEnabled).To(vm => vm.IsLocationEnabled);
            // One-way, so the view model pushes its ClusterInteraction into the UpdateInteraction
            // setter and nothing flows back.
            set.Bind(this).For(view => view.UpdateInteraction).To(vm => vm.ClusterInteraction).OneWay();
            
            // Apply is reached only on the first callback, so the bindings are created once for
            // the map.
            set.Apply();
        }

        private void OnUpdateInteraction(object sender, EventArgs e)
        {
            // Null-conditional because the request can still arrive after Dispose has cleared the
            // marker set.
            _markerSet?.ZoomMarkers(false, true);
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Requested on every resume, not once in OnCreate, so OnMapReady runs after each pause
            // and can turn the location layer back on.
            using (var googleMapFragment = SupportFragmentManager.FindFragmentById(Resource.Id.google_maps).JavaCast<SupportMapFragment>())
            {
                googleMapFragment.GetMapAsync(this);
            }
        }
        protected override void OnPause()
        {
            base.OnPause();

            //prevent unallowed map activity
            if (_gmap != null)
                _gmap.MyLocationEnabled = false;
        }
        protected override void Dispose(bool disposing)
        {
            // Wrappers are released only on explicit disposal, and fields are nulled so that
            // null-checked callbacks such as OnUpdateInteraction do nothing afterwards.
            if (disposing)
            {
                BusyIndicator?.Dispose();
                BusyIndicator = null;
                _mapRadiusOverlay?.Dispose();
                _mapRadiusOverlay = null;
                _markerSet?.Dispose();
                _markerSet = null;
                _gmap?.Dispose();
                _gmap = null;
            }

            base.Dispose(disposing);
        }
        #endregion
    }
}
