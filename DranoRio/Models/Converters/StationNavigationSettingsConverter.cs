/*
 * Converts station navigation Settings, a navigation flag and a radius, to and from JSON under its
 * own "settings" property name.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DranoRio.Models.Converters {
    public sealed class StationNavigationSettingsConverter : JsonConverter {
        public override bool CanConvert(Type objectType) {
            return typeof(Entities.Stations.Locations.Settings).IsAssignableFrom(objectType);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
            var jsonObj = JObject.Load(reader);

            // Both keys are required. The flag may arrive as a JSON bool or as the string form
            // WriteJson produces, since Value<bool> converts either.
            return new Entities.Stations.Locations.Settings(
                jsonObj["isNavigationEnabled"].Value<bool>(),
                jsonObj["radius"].Value<int>()
            );
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
            var settings = value as Entities.Stations.Locations.Settings;

            writer.WritePropertyName("settings");
            writer.WriteStartObject();
            
            writer.WritePropertyName("isNavigationEnabled");
            // The flag is written as a string, so the output looks like
            // {"isNavigationEnabled":"true","radius":50}, and reading that gives back true and 50.
            writer.WriteValue(settings.IsNavigationEnabled ? "true" : "false");
            
            writer.WritePropertyName("radius");
            writer.WriteValue(settings.Radius);
            
            writer.WriteEndObject();
        }
    }
}
