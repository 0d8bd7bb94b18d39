// Stands in for Google Play services Maps' GoogleMap. Nothing is drawn here: the map hands out the
// markers, circles and lines added to it and keeps its listeners and camera; a tap on a marker
// goes to its click listener. A camera update moves the camera at once; an animated one
// then reports that it finished. The map has no size, so what it shows is worked out from the camera:
// the bounds it was last fitted to, or a span of 360 / 2^zoom degrees around its target.
using System;
using Android.Gms.Maps.Model;

namespace Android.Gms.Maps
{
    public class GoogleMap : Java.Lang.Object
    {
        /// <summary>
        /// As in Mono.Android, the event and SetOnMarkerClickListener share the map's one marker
        /// click listener: the one set last gets the taps.
        /// </summary>
        public event EventHandler<MarkerClickEventArgs> MarkerClick
        {
            add
            {
                _markerClick += value;
                _markerClickListener = null;
            }
            remove { _markerClick -= value; }
        }

        /// <summary>
        /// Raised on each camera update; here the app moves the camera, never a gesture.
        /// </summary>
        public event EventHandler<CameraMoveStartedEventArgs> CameraMoveStarted;

        public event EventHandler CameraMove;

        public UiSettings UiSettings { get; } = new UiSettings();

        public bool MyLocationEnabled { get; set; }

        public CameraPosition CameraPosition { get; private set; } = new CameraPosition(new LatLng(0, 0), 2);

        public Projection Projection => new Projection(new VisibleRegion(_fittedBounds ?? SpanAround(CameraPosition)));

        public Marker AddMarker(MarkerOptions options)
        {
            return new Marker(options);
        }

        public Circle AddCircle(CircleOptions options)
        {
            return new Circle(options);
        }

        public virtual Polyline AddPolyline(PolylineOptions options)
        {
            return new Polyline(options);
        }

        public void MoveCamera(CameraUpdate update)
        {
            CameraMoveStarted?.Invoke(this, new CameraMoveStartedEventArgs(OnCameraMoveStartedListener.ReasonDeveloperAnimation));
            _fittedBounds = update.Bounds;
            CameraPosition = update.Bounds != null ? new CameraPosition(update.Bounds.Center, CameraPosition.Zoom) : new CameraPosition(update.Target, update.Zoom);
            CameraMove?.Invoke(this, EventArgs.Empty);
            _cameraIdleListener?.OnCameraIdle();
        }

        public void AnimateCamera(CameraUpdate update)
        {
            MoveCamera(update);
        }

        public void AnimateCamera(CameraUpdate update, ICancelableCallback callback)
        {
            MoveCamera(update);
            callback?.OnFinish();
        }

        public void SetPadding(int left, int top, int right, int bottom)
        {
        }

        public void SetOnCameraIdleListener(IOnCameraIdleListener listener)
        {
            _cameraIdleListener = listener;
        }

        public void SetOnMarkerClickListener(IOnMarkerClickListener listener)
        {
            _markerClickListener = listener;
            _markerClick = null;
        }

        /// <summary>
        /// A user's tap on the marker: it goes to the marker click listener.
        /// </summary>
        public bool ClickMarker(Marker marker)
        {
            if (_markerClickListener != null)
            {
                return _markerClickListener.OnMarkerClick(marker);
            }
            _markerClick?.Invoke(this, new MarkerClickEventArgs(marker));
            return _markerClick != null;
        }

        private static LatLngBounds SpanAround(CameraPosition camera)
        {
            var half = 180 / Math.Pow(2, camera.Zoom);
            return new LatLngBounds(new LatLng(camera.Target.Latitude - half, camera.Target.Longitude - half),
                                    new LatLng(camera.Target.Latitude + half, camera.Target.Longitude + half));
        }

        private LatLngBounds _fittedBounds;
        private IOnCameraIdleListener _cameraIdleListener;
        private IOnMarkerClickListener _markerClickListener;
        private EventHandler<MarkerClickEventArgs> _markerClick;

        public interface ICancelableCallback
        {
            void OnCancel();

            void OnFinish();
        }

        public interface IOnCameraIdleListener
        {
            void OnCameraIdle();
        }

        public interface IOnMarkerClickListener
        {
            bool OnMarkerClick(Marker marker);
        }

        public static class OnCameraMoveStartedListener
        {
            public const int ReasonGesture = 1;
            public const int ReasonDeveloperAnimation = 3;
        }

        public class CameraMoveStartedEventArgs : EventArgs
        {
            public CameraMoveStartedEventArgs(int reason)
            {
                Reason = reason;
            }

            public int Reason { get; }
        }

        public class MarkerClickEventArgs : EventArgs
        {
            public MarkerClickEventArgs(Marker marker)
            {
                Marker = marker;
            }

            public Marker Marker { get; }
        }
    }
}
