// Stands in for Google Play services Maps' CameraPosition: where the camera looks, and how close.
namespace Android.Gms.Maps.Model
{
    public class CameraPosition : Java.Lang.Object
    {
        public CameraPosition(LatLng target, float zoom)
        {
            Target = target;
            Zoom = zoom;
        }

        public LatLng Target { get; }

        public float Zoom { get; }

        public static Builder InvokeBuilder(CameraPosition camera)
        {
            return new Builder(camera);
        }

        /// <summary>
        /// The camera here has no bearing, so a bearing given is not kept.
        /// </summary>
        public class Builder : Java.Lang.Object
        {
            private LatLng _target;
            private readonly float _zoom;

            internal Builder(CameraPosition camera)
            {
                _target = camera.Target;
                _zoom = camera.Zoom;
            }

            public Builder Target(LatLng location)
            {
                _target = location;
                return this;
            }

            public Builder Bearing(float bearing)
            {
                return this;
            }

            public CameraPosition Build()
            {
                return new CameraPosition(_target, _zoom);
            }
        }
    }
}
