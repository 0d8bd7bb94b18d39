/*
 * Base for the items the marker sets hold: an optional map Marker plus the data the clustering
 * library reads through IClusterItem. Identity comes from the context object, so two items for the
 * same object are equal. An item also equals its bare context object, which is how FindSetItem
 * matches raw locations. Disposing an item removes its marker from the map.
 */
using Android.Gms.Maps.Model;
using Com.Google.Maps.Android.Clustering;
using Java.Lang;
using System;

namespace DranoRio.Droid.Components.UI.Map.SetItems
{
    public abstract class BaseSetItem : Java.Lang.Object, IClusterItem
    {

        #region Constructors
        /// <summary>
        /// Used by the Java interop runtime when it wraps an existing Java instance.
        /// </summary>
        public BaseSetItem(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public BaseSetItem(Marker marker)
        {
            Marker = marker;
        }

        public BaseSetItem()
        {
        }
        #endregion Constructors

        public bool IsDisabled { get; set; }

        #region Properties
        public Marker Marker
        {
            get
            {
                // Held strongly: a collected wrapper would leave its marker on the map, as Remove
                // could not reach it.
                return _marker;
            }
            set
            {
                _marker = value;
            }
        }
        /// <summary>
        /// Null when the item has no marker. Subclasses can override this to supply a position
        /// without one.
        /// </summary>
        public virtual LatLng Position
        {
            get
            {
                return Marker?.Position;
            }
        }

        public abstract object ContextObject { get; }

        /// <summary>
        /// Backs GetHashCode. To stay consistent with Equals it must come from the context object.
        /// </summary>
        public abstract int HashCode { get; }

        public abstract string CacheKey { get; }

        public abstract string Title { get; }

        public abstract string Snippet { get; }
        #endregion Properties
        #region Public Methods
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (obj is BaseSetItem item)
                return ContextObject.Equals(item.ContextObject);

            // Any other object is compared directly with the context object.
            return  ContextObject.Equals(obj);
        }

        public virtual void Remove()
        {
            if (Marker != null)
            {
                // The marker is removed only while its Java peer is still valid, so a repeated
                // dispose, or one after the peer is gone, does nothing.
                if (Marker.PeerReference.IsValid)
                {
                    Marker.Remove();
                }
            }
        }

        public override int GetHashCode()
        {
            return HashCode;
        }
        #endregion Public Methods

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Remove();
            }
            base.Dispose(disposing);
        }
        #endregion Dispose

        #region Fields
        Marker _marker = null;
        #endregion Fields

    }
}
