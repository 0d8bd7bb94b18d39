/*
 * An immutable postal address with an optional coordinate, all set through the constructor.
 */
using DranoRio.Models.Converters;
using Newtonsoft.Json;

namespace DranoRio.Models.Entities.Locations
{
    [JsonConverter(typeof(LocationConverter))]
    public class Location
    {
        /// <summary>
        /// The default instance has empty strings and a null Coordinate, so callers must check
        /// Coordinate before using it.
        /// </summary>
        public Location() : this(string.Empty, string.Empty, string.Empty, string.Empty, null) { }
        public Location(string street, string plz, string city, string country, Coordinate coordinate)
        {
            Street = street;
            Plz = plz;
            City = city;
            Country = country;
            Coordinate = coordinate;
        }
        public string Street { get; }
        public string Plz { get; }
        public string City { get; }
        public string Country { get; }
        public Coordinate Coordinate { get; }
    }
}
