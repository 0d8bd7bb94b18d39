/*
 * Converts a Coordinate to and from JSON, with lat and lng held as strings in invariant culture.
 * An empty lat or lng reads back as no coordinate (null). A null coordinate is written with both
 * fields as empty strings, so absence survives a write followed by a read.
 */
using System;
using DranoRio.Models.Entities.Locations;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DranoRio.Models.Converters {
    public sealed class CoordinateConverter : JsonConverter {
        
        public override bool CanConvert(Type objectType) {
            return typeof(Coordinate).IsAssignableFrom(objectType);
        }
        
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
            var jsonObj = JObject.Load(reader);

            // Both values must be non-empty: {"lat": "52.5", "lng": ""} reads as null rather than
            // a half-filled coordinate.
            return string.IsNullOrEmpty(jsonObj["lat"].Value<string>()
                    ) || string.IsNullOrEmpty(jsonObj["lng"].Value<string>())
                ? null
                : new Coordinate {
                    Latitude = Double.Parse(jsonObj["lat"].Value<string>(), System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowLeadingSign, System.Globalization.NumberFormatInfo.InvariantInfo),
                    Longitude = Double.Parse(jsonObj["lng"].Value<string>(), System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowLeadingSign, System.Globalization.NumberFormatInfo.InvariantInfo)
                };
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
            var coord = value as Coordinate;
            
            writer.WritePropertyName("coordinate");
            writer.WriteStartObject();
            
            writer.WritePropertyName("lat");
            // Invariant culture keeps the dot as the decimal separator, so ReadJson parses what is
            // written here whatever the device locale; a null coordinate writes "" for both
            // fields.
            writer.WriteValue(coord != null ? coord.Latitude.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) : "");
            writer.WritePropertyName("lng");
            writer.WriteValue(coord != null ? coord.Longitude.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) : "");
            
            writer.WriteEndObject();
        }
    }
}
