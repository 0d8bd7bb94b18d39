// Stands in for Xamarin.Essentials' Location with its great-circle distance (haversine, mean
// earth radius).
using System;

namespace Xamarin.Essentials
{
    public class Location
    {
        private const double EarthRadiusKm = 6371.0;
        private const double KmPerMile = 1.609344;

        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public static double CalculateDistance(Location locationStart, Location locationEnd, DistanceUnits units)
            => CalculateDistance(locationStart.Latitude, locationStart.Longitude, locationEnd.Latitude, locationEnd.Longitude, units);

        public static double CalculateDistance(double latitudeStart, double longitudeStart, double latitudeEnd, double longitudeEnd, DistanceUnits units)
        {
            double Radians(double degrees) => degrees * Math.PI / 180.0;
            var dLat = Radians(latitudeEnd - latitudeStart);
            var dLon = Radians(longitudeEnd - longitudeStart);
            var a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2)
                    + Math.Cos(Radians(latitudeStart)) * Math.Cos(Radians(latitudeEnd)) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            var km = EarthRadiusKm * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
            // Miles come from dividing by 1.609344 here, while Xamarin.Essentials multiplies
            // kilometers by 0.621371, so the last digits can differ.
            return units == DistanceUnits.Miles ? km / KmPerMile : km;
        }
    }
}
