/*
 * Keeps a list of map items in step with a bindable ItemsSource. Setting the source rebuilds every
 * item, and if the source raises change notifications, adds, removes and resets are applied as
 * they arrive through a weak subscription. Subclasses turn each source element into a BaseSetItem
 * through BuildMapItem and can extend AddItem, RemoveItem and RemoveAll, which are where items are
 * disposed. The set also holds the user's location, raises a one-time event once both items and
 * location are known, and moves the camera to fit the items, a single item or the user, using
 * density-scaled EdgeInsets padding.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Input;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using DranoRio.Models.Entities.Locations;
using DranoRio.Droid.Components.UI.Map.Events;
using DranoRio.Droid.Utils.Helpers;
using DranoRio.Droid.Components.UI.Map.SetItems;
using DranoRio.Droid.Components.UI.Map.Events.Listeners;
using MvvmCross.Binding.Attributes;
using MvvmCross.Exceptions;
using MvvmCross.WeakSubscription;

namespace DranoRio.Droid.Components.UI.Map.ItemSources
{
    public abstract class MvxMarkerSet<K> : Java.Lang.Object
    {
        #region Fields

        /// <summary>
        /// Subscription to the current source's change notifications. It is disposed whenever the
        /// source is replaced.
        /// </summary>
        private IDisposable _token;
        protected readonly GoogleMap _map;
        private IEnumerable _itemsSource;
        private Coordinate _userLocation = null;
        protected float _density;
        /// <summary>
        /// Makes SetItemsWithUserLocationInitialized fire at most once, from whichever of
        /// ItemsSource and UserLocation is set second.
        /// </summary>
        private bool _itemsWithUserLocationInitialized = false;
        #endregion

        #region Events

        public event EventHandler<GoogleMap> SetItemsWithUserLocationInitialized;
        public event EventHandler<Coordinate> UserLocationUpdated;
        public event EventHandler<SetItemsEventArgs> SetItemsAdded;
        public event EventHandler<GoogleMap> SetItemsRemoved;
        #endregion

        #region Properties

        /// <summary>
        /// Every item the set has built. An item is disposed when it leaves this list.
        /// </summary>
        private readonly List<BaseSetItem> mapItems = new List<BaseSetItem>();
        public ICommand SelectionChangedCommand { get; set; }

        /// <summary>
        /// When MvvmCross clears the binding it sets this to null. The setter then drops the
        /// subscription and removes every item, because AddAll ignores a null source.
        /// </summary>
        [MvxSetToNullAfterBinding]
        public IEnumerable ItemsSource
        {
            get { return _itemsSource; }
            set
            {
                // Assigning the same collection instance again neither rebuilds nor resubscribes.
                if (_itemsSource == value)
                    return;

                if (_token != null)
                {
                    _token.Dispose();
                    _token = null;
                }

                _itemsSource = value;
                if (_itemsSource is INotifyCollectionChanged notifyCollection)
                {
                    // A weak subscription keeps the observed collection from holding this set
                    // alive.
                    _token = notifyCollection.WeakSubscribe(HandleChangedMessage);
                }

                ReloadAll();

                if (IsUserLocationAvaiable && !_itemsWithUserLocationInitialized)
                {
                    _itemsWithUserLocationInitialized = true;
                    SetItemsWithUserLocationInitialized?.Invoke(this, _map);
                }

            }
        }

        public Coordinate UserLocation
        {
            get { return _userLocation; }
            set
            {
                // Null is ignored, so once a location is known it cannot be cleared.
                if (value == null)
                    return;

                _userLocation = value;
                UserLocationUpdated?.Invoke(this, UserLocation);

                if (ItemsSource != null && !_itemsWithUserLocationInitialized)
                {
                    _itemsWithUserLocationInitialized = true;
                    SetItemsWithUserLocationInitialized?.Invoke(this, _map);
                }
            }
        }

        public LatLng UserPosition
        {
            get {
                // A new LatLng is built on each read, and the result is null while no location is
                // known.
                if (IsUserLocationAvaiable)
                    return new LatLng(UserLocation.Latitude, UserLocation.Longitude);
                return null;
            }
        }

        public bool IsUserLocationAvaiable
        {
            get {
                return UserLocation != null;
            }
        }

        public EdgeInsets MapBounds { get; set; }
        public EdgeInsets UIMapBounds { get; set; }
        #endregion

        #region Constructors
        public MvxMarkerSet(GoogleMap map, float density)
        {
            _map = map;
            _map.UiSettings.MapToolbarEnabled = false;
            _map.MarkerClick += OnMapMarkerClick;

            _density = density;
            // MapBounds is the default padding for ZoomMarkers, and UIMapBounds is the padding the
            // map returns to after each fit. Both are scaled by the density.
            UIMapBounds = new EdgeInsets(0, 0, 0, 0, _density);
            MapBounds = new EdgeInsets(80, 50, 60, 50, _density);
        }
        #endregion

        #region Protected Methods

        protected abstract BaseSetItem BuildMapItem(K item);

        protected virtual void OnMapMarkerClick(object sender, GoogleMap.MarkerClickEventArgs e)
        {
            // A linear search finds the item that owns the clicked marker. Clicks on markers that
            // belong to no item are ignored.
            var selectedItem = mapItems.Find((BaseSetItem item) =>
            {
                return item.Marker.Equals(e.Marker);
            });

            if (selectedItem != null)
                SelectionChangedCommand?.Execute(selectedItem.ContextObject);
        }

        #region ItemSource Handling

        private void ReloadAll()
        {
            // Existing items are disposed before the current source is added again.
            RemoveAll();
            AddAll(_itemsSource);
        }

        private void AddAll(IEnumerable items)
        {
            if (items == null)
                return;

            // Collects whatever AddItem returns, including null from overrides that skip an
            // element, and raises SetItemsAdded once for the whole batch.
            var addedMapItems = new List<BaseSetItem>();
            foreach (var item in items)
            {
                // An element that is not a K throws InvalidCastException.
                addedMapItems.Add(AddItem((K)item));
            }

            SetItemsAdded?.Invoke(this, new SetItemsEventArgs(_map, addedMapItems.ToArray()));
        }

        protected virtual BaseSetItem AddItem(K item)
        {
            var mapItem = BuildMapItem(item);
            mapItems.Add(mapItem);
            return mapItem;
        }

        protected void RemoveItem(K item)
        {
            // The cast to object makes this a reference comparison, so an equal but different
            // instance is not found and an MvxException is thrown.
            var mapItem = mapItems.Find((BaseSetItem listItem) => listItem.ContextObject == (object)item);

            if (mapItem == null)
                throw new MvxException("object not found");

            RemoveItem(mapItem);
        }

        protected virtual void RemoveItem(BaseSetItem item)
        {
            mapItems.Remove(item);
            // Disposing the item also removes its marker from the map.
            item.Dispose();
        }

        protected virtual void RemoveAll()
        {
            mapItems.ForEach((BaseSetItem item) =>
            {
                item.Dispose();
            });
            mapItems.Clear();
        }

        private void HandleChangedMessage(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    AddAll(e.NewItems);
                    break;

                case NotifyCollectionChangedAction.Remove:
                    // Each old item is removed individually, then a single SetItemsRemoved is
                    // raised for the batch.
                    foreach (K item in e.OldItems)
                    {
                        RemoveItem(item);
                    }
                    SetItemsRemoved?.Invoke(this, _map);
                    break;

                case NotifyCollectionChangedAction.Move:
                    // Move and Replace notifications are not supported and throw. Reset rebuilds
                    // everything from the whole source.
                    throw new MvxException("Items should not be moved");

                case NotifyCollectionChangedAction.Replace:
                    throw new MvxException("Items should not be moved");

                case NotifyCollectionChangedAction.Reset:
                    ReloadAll();
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        #endregion ItemSource Handling

        #endregion Protected Methods

        #region Public Methods
        public virtual bool IsSetItemVisible(BaseSetItem item)
        {
            // A missing or released marker counts as not visible.
            if (item.Marker == null || !item.Marker.PeerReference.IsValid)
                return false;

            // Visibility means the marker's position lies inside the camera's current visible
            // region.
            var latLongBounds = _map.Projection.VisibleRegion.LatLngBounds;
            return latLongBounds.Contains(item.Marker.Position);
        }

        public virtual BaseSetItem FindSetItem(object obj)
        {
            foreach (var item in mapItems)
            {
                if (item.Equals(obj))
                    return item;
            }
            return null;
        }

        public virtual void ZoomMarkersDelayed(int delay, bool isAnimated = true, bool includeUserLocation = true)
        {
            ZoomMarkersDelayed(delay, MapBounds, isAnimated, includeUserLocation);
        }

        public virtual void ZoomMarkersDelayed(int delay, EdgeInsets padding, bool isAnimated = true, bool includeUserLocation = true)
        {
            // The Handler binds to the calling thread's Looper, so the zoom runs after the delay
            // (in milliseconds) on that same thread.
            using (Android.OS.Handler handler = new Android.OS.Handler())
            {
                handler.PostDelayed(new Java.Lang.Runnable(() =>
                {
                    ZoomMarkers(padding, isAnimated, includeUserLocation);
                }), delay);
            }
        }

        public virtual void ZoomToPosition(BaseSetItem item, bool isAnimated = true)
        {
            if (item.Position == null)
                return;

            if (isAnimated)
            {
                // Zoom 18 is fixed here, while ZoomToUserLocation lets the caller choose the zoom.
                _map.AnimateCamera(CameraUpdateFactory.NewLatLngZoom(item.Position, 18));
            }
            else
            {
                _map.MoveCamera(CameraUpdateFactory.NewLatLngZoom(item.Position, 18));
            }
        }

        public virtual void ZoomMarkers(bool isAnimated = true, bool includeUserLocation = true)
        {
            ZoomMarkers(MapBounds, isAnimated, includeUserLocation);
        }

        public virtual void ZoomMarkers(EdgeInsets padding, bool isAnimated = true, bool includeUserLocation = true)
        {
            // With no items the method falls back to the user's location at zoom 8 when that is
            // allowed, and otherwise leaves the camera alone.
            if (mapItems.Count > 0)
            {
                var builder = new LatLngBounds.Builder();
                foreach (var item in mapItems)
                {
                    if (item.Position != null)
                    {
                        builder.Include(item.Position);
                    }
                }

                if (includeUserLocation && IsUserLocationAvaiable)
                {
                    builder.Include(UserPosition);
                }

                LatLngBounds bounds = builder.Build();
                // The fit padding is applied only for this camera update, with 0 bounds padding
                // because the map padding already provides the margin. Afterwards the map is reset
                // to UIMapBounds.
                _map.SetPadding(padding.Left, padding.Top, padding.Right, padding.Bottom);

                if (isAnimated)
                {
                    _map.AnimateCamera(CameraUpdateFactory.NewLatLngBounds(bounds, 0));
                }
                else
                {
                    _map.MoveCamera(CameraUpdateFactory.NewLatLngBounds(bounds, 0));
                }
                _map.SetPadding(UIMapBounds.Left, UIMapBounds.Top, UIMapBounds.Right, UIMapBounds.Bottom);
            }
            else if (includeUserLocation)
            {
                ZoomToUserLocation(null, null, isAnimated, 8);
            }
        }

        public virtual void ZoomToUserLocation(Action finishCallback = null, Action cancelCallback = null, bool isAnimated = true, float zoom = 18)
        {
            if (!IsUserLocationAvaiable)
                return;

            if (isAnimated)
            {
                // The finish and cancel callbacks are used only on the animated path. MoveCamera
                // never calls either of them.
                _map.AnimateCamera(CameraUpdateFactory.NewLatLngZoom(UserPosition, zoom), new CancelableCallback(finishCallback, cancelCallback));
            }
            else
            {
                _map.MoveCamera(CameraUpdateFactory.NewLatLngZoom(UserPosition, zoom));
            }
        }
        #endregion Public Methods

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unhooks the marker click handler added in the constructor.
                _map.MarkerClick -= OnMapMarkerClick;
            }
            base.Dispose(disposing);
        }
        #endregion Dispose
    }
}
