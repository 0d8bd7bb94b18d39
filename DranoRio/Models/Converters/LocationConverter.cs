/*
 * Converts a Location to and from a JSON object holding street, plz, city and country strings and
 * an optional coordinate. Reading builds the Location from a loaded JObject. Writing puts the
 * object under its own "location" property name, so StationNavigationConverter and
 * WalkNavigationConverter write no name before it.
 */
using System;
using DranoRio.Models.Entities.Locations;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DranoRio.Models.Converters {
    public class LocationConverter : JsonConverter {
        
        public override bool CanConvert(Type objectType) {
            return typeof(Entities.Locations.Location).IsAssignableFrom(objectType);
        }
        
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
            // Loading the whole object first lets the keys be read in any order. The four string
            // keys must be present, while a missing "coordinate" yields null.
            var jsonObj = JObject.Load(reader);

            return new Entities.Locations.Location(
                jsonObj["street"].Value<string>(),
                jsonObj["plz"].Value<string>(),
                jsonObj["city"].Value<string>(),
                jsonObj["country"].Value<string>(),
                jsonObj.ContainsKey("coordinate")
                    ? jsonObj.SelectToken("coordinate").ToObject<Coordinate>(serializer)
                    : null
            );
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
            var location = value as Entities.Locations.Location;
            
            writer.WritePropertyName("location");
            writer.WriteStartObject();
            
            writer.WritePropertyName("street");
            writer.WriteValue(location.Street);
            writer.WritePropertyName("plz");
            writer.WriteValue(location.Plz);
            writer.WritePropertyName("city");
            writer.WriteValue(location.City);
            writer.WritePropertyName("country");
            writer.WriteValue(location.Country);

            // A null coordinate is left out entirely, and ReadJson's ContainsKey check turns that
            // back into null.
            if (location.Coordinate != null)
                serializer.Serialize(writer, location.Coordinate);

            writer.WriteEndObject();
        }
    }
}
