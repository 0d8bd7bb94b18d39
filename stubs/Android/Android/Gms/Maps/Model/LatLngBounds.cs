// Stands in for Google Play services Maps' LatLngBounds: a box from its south-west to its
// north-east corner (not across the antimeridian).
using System;

namespace Android.Gms.Maps.Model
{
    public class LatLngBounds : Java.Lang.Object
    {
        /// <summary>
        /// Unlike the Maps library, which throws when the south-west latitude exceeds the
        /// north-east one, this stub checks nothing.
        /// </summary>
        public LatLngBounds(LatLng southwest, LatLng northeast)
        {
            Southwest = southwest;
            Northeast = northeast;
        }

        public LatLng Southwest { get; }

        public LatLng Northeast { get; }

        public LatLng Center => new LatLng((Southwest.Latitude + Northeast.Latitude) / 2, (Southwest.Longitude + Northeast.Longitude) / 2);

        public bool Contains(LatLng point)
        {
            return point.Latitude >= Southwest.Latitude && point.Latitude <= Northeast.Latitude
                && point.Longitude >= Southwest.Longitude && point.Longitude <= Northeast.Longitude;
        }

        public sealed class Builder : Java.Lang.Object
        {
            private double _south = double.MaxValue, _west = double.MaxValue, _north = double.MinValue, _east = double.MinValue;

            public Builder Include(LatLng point)
            {
                _south = Math.Min(_south, point.Latitude);
                _north = Math.Max(_north, point.Latitude);
                _west = Math.Min(_west, point.Longitude);
                _east = Math.Max(_east, point.Longitude);
                return this;
            }

            /// <summary>
            /// Throws when no point was included.
            /// </summary>
            public LatLngBounds Build()
            {
                if (_south > _north)
                {
                    // The Maps library throws IllegalStateException here instead.
                    throw new InvalidOperationException("no included points");
                }
                return new LatLngBounds(new LatLng(_south, _west), new LatLng(_north, _east));
            }
        }
    }
}
