/*
 * Converts a station Navigation, made of a location and its settings, to and from JSON, writing
 * the object under its own "navigation" property name.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DranoRio.Models.Converters {
    public sealed class StationNavigationConverter : JsonConverter {
        
        public override bool CanConvert(Type objectType) {
            return typeof(Entities.Stations.Locations.Navigation).IsAssignableFrom(objectType);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
            var jsonObj = JObject.Load(reader);

            // Both "location" and "settings" must be present, since ToObject is called on whatever
            // SelectToken returns.
            return new Entities.Stations.Locations.Navigation(
                jsonObj.SelectToken("location").ToObject<Entities.Locations.Location>(serializer),
                jsonObj.SelectToken("settings").ToObject<Entities.Stations.Locations.Settings>(serializer)
            );
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
            var navigation = value as Entities.Stations.Locations.Navigation;

            writer.WritePropertyName("navigation");
            writer.WriteStartObject();
            // The settings and location converters each write their own property name. The pair
            // therefore lands as "settings" and "location" keys inside this object, the keys
            // ReadJson looks up.
            serializer.Serialize(writer, navigation.Settings);
            serializer.Serialize(writer, navigation.Location);
            writer.WriteEndObject();
        }
    }
}
