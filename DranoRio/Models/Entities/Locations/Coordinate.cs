/*
 * Extends the MvvmCross coordinate with great-circle distance, a culture-independent "lat,long"
 * text form, and equality on latitude and longitude only.
 */
using DranoRio.Models.Converters;
using MvvmCross.Plugin.Location;
using Newtonsoft.Json;
using System;
using System.Globalization;

namespace DranoRio.Models.Entities.Locations
{
    [JsonConverter(typeof(CoordinateConverter))]
    public class Coordinate : MvxCoordinates
    {
        /// <summary>
        /// Copies all eight position fields, so a platform fix can be used wherever a Coordinate is
        /// expected.
        /// </summary>
        public static Coordinate CopyMvxCoordinate(MvxCoordinates location) => new Coordinate() { Latitude = location.Latitude, Longitude = location.Longitude, Heading = location.Heading, HeadingAccuracy = location.HeadingAccuracy, Altitude = location.Altitude, Accuracy = location.Accuracy, Speed = location.Speed, AltitudeAccuracy = location.AltitudeAccuracy };

        /// <summary>
        /// Uses the spherical law of cosines and returns kilometres: the angle goes to degrees,
        /// then to statute miles (60 × 1.1515 per degree), then to km. Example: two points one
        /// degree of latitude apart give 69.09 miles, about 111.19 km.
        /// </summary>
        public double GetDistance(Coordinate location)
        {
            var radlat1 = Math.PI * Latitude / 180;
            var radlat2 = Math.PI * location.Latitude / 180;
            var theta = Longitude - location.Longitude;
            var radtheta = Math.PI * theta / 180;
            // Rounding can push the cosine just past 1 for equal points, so it is capped at 1 to
            // keep Acos from returning NaN.
            var dist = Math.Acos(Math.Min(1, Math.Sin(radlat1) * Math.Sin(radlat2) + Math.Cos(radlat1) * Math.Cos(radlat2) * Math.Cos(radtheta)));
            dist *= 180 / Math.PI;
            dist *= 60 * 1.1515;
            dist *= 1.609344;
            return dist;
        }

        /// <summary>
        /// Invariant culture keeps a dot as the decimal mark, so the comma separator stays
        /// unambiguous in every locale.
        /// </summary>
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "{0},{1}", Latitude, Longitude);

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            var other = obj as Coordinate;

            return other != null && Latitude == other.Latitude && Longitude == other.Longitude;
        }

        public override int GetHashCode()
        {
            // Equal latitude and longitude format to the same string, so the hash follows Equals.
            return ToString().GetHashCode();
        }
    }
}
