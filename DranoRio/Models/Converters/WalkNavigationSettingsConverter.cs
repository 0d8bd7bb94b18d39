/*
 * Converts walk navigation Settings to and from JSON under its own "settings" property name, which
 * WalkNavigationConverter relies on. The settings are three flags: navigation, fixed order and
 * fixed entry.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DranoRio.Models.Converters
{
    public sealed class WalkNavigationSettingsConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return typeof(Entities.Walks.Locations.Settings).IsAssignableFrom(objectType);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var jsonObj = JObject.Load(reader);

            // All three keys are required. Each flag can arrive as a JSON bool or as the
            // "true"/"false" string that WriteJson produces, since Value<bool> converts both.
            return new Entities.Walks.Locations.Settings(
                jsonObj["isNavigationEnabled"].Value<bool>(),
                jsonObj["isFixedOrderEnabled"].Value<bool>(),
                jsonObj["isFixedEntryEnabled"].Value<bool>()
            );
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var settings = value as Entities.Walks.Locations.Settings;

            writer.WritePropertyName("settings");
            writer.WriteStartObject();

            // Each flag is written as a string, so false, true and true go out as "false", "true"
            // and "true".
            writer.WritePropertyName("isNavigationEnabled");
            writer.WriteValue(settings.IsNavigationEnabled ? "true" : "false");

            writer.WritePropertyName("isFixedOrderEnabled");
            writer.WriteValue(settings.IsFixedOrderEnabled ? "true" : "false");

            writer.WritePropertyName("isFixedEntryEnabled");
            writer.WriteValue(settings.IsFixedEntryEnabled ? "true" : "false");

            writer.WriteEndObject();
        }
    }
}
