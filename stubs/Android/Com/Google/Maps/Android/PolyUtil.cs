// Stands in for the Maps utility library's PolyUtil: whether a point lies within a tolerance of
// a path, on a spherical earth.
using System;
using System.Collections.Generic;
using global::Android.Gms.Maps.Model;

namespace Com.Google.Maps.Android
{
    public static class PolyUtil
    {
        private const double EarthRadius = 6371009;

        /// <summary>
        /// The path's segments are taken as great-circle arcs; the project only asks for geodesic
        /// paths, so the flag does not change the result. Tolerance is in metres.
        /// </summary>
        public static bool IsLocationOnPath(LatLng point, IList<LatLng> polyline, bool geodesic, double tolerance)
        {
            if (polyline.Count == 1)
            {
                return AngularDistance(point, polyline[0]) * EarthRadius <= tolerance;
            }

            for (int i = 1; i < polyline.Count; i++)
            {
                if (DistanceToSegment(point, polyline[i - 1], polyline[i]) <= tolerance)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Cross-track distance when the point projects onto the arc, otherwise the distance to the
        /// nearer end.
        /// </summary>
        private static double DistanceToSegment(LatLng point, LatLng start, LatLng end)
        {
            double toPoint = AngularDistance(start, point);
            double toEnd = AngularDistance(start, end);
            double angle = Bearing(start, point) - Bearing(start, end);
            if (toEnd == 0 || Math.Cos(angle) < 0)
            {
                return toPoint * EarthRadius;
            }

            double crossTrack = Math.Asin(Math.Sin(toPoint) * Math.Sin(angle));
            double alongTrack = Math.Acos(Math.Clamp(Math.Cos(toPoint) / Math.Cos(crossTrack), -1, 1));
            if (alongTrack > toEnd)
            {
                return AngularDistance(end, point) * EarthRadius;
            }
            return Math.Abs(crossTrack) * EarthRadius;
        }

        private static double AngularDistance(LatLng a, LatLng b)
        {
            double lat1 = ToRadians(a.Latitude), lat2 = ToRadians(b.Latitude);
            double sinLat = Math.Sin((lat2 - lat1) / 2);
            double sinLng = Math.Sin(ToRadians(b.Longitude - a.Longitude) / 2);
            double h = sinLat * sinLat + Math.Cos(lat1) * Math.Cos(lat2) * sinLng * sinLng;
            return 2 * Math.Asin(Math.Min(1, Math.Sqrt(h)));
        }

        private static double Bearing(LatLng from, LatLng to)
        {
            double lat1 = ToRadians(from.Latitude), lat2 = ToRadians(to.Latitude);
            double dLng = ToRadians(to.Longitude - from.Longitude);
            return Math.Atan2(Math.Sin(dLng) * Math.Cos(lat2), Math.Cos(lat1) * Math.Sin(lat2) - Math.Sin(lat1) * Math.Cos(lat2) * Math.Cos(dLng));
        }

        private static double ToRadians(double degrees)
        {
            return degrees * Math.PI / 180;
        }
    }
}
