/*
 * Geographic point, read-only from outside, whose equality is exact on latitude and longitude and
 * whose text form is an invariant "lat,lng".
 */
using System.Globalization;
using FenbeFen.Plugin.Directions.JsonConverters;
using Xamarin.Essentials;

namespace FenbeFen.Plugin.Directions.Request
{
    [Newtonsoft.Json.JsonConverter(typeof(MapLocationConverter))]
    public class MapLocation
    {
        public MapLocation(double lat, double lng)
        {
            Lat = lat;
            Lng = lng;
        }

        public double Lat { get; private set; }
        public double Lng { get; private set; }
        
        public override string ToString()
        {
            // E.g. (52.5, 13.4) gives "52.5,13.4" in any culture, which GetHashCode and request
            // hashing build on.
            return string.Format(CultureInfo.InvariantCulture, "{0},{1}", Lat, Lng);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (obj is MapLocation)
            {
                MapLocation o = obj as MapLocation;

                return (Lat == o.Lat && Lng == o.Lng);
            }
            return false;
        }

        public override int GetHashCode()
        {
            // Hashing the same text keeps equal coordinates on equal hashes.
            return ToString().GetHashCode();
        }
    }
}
