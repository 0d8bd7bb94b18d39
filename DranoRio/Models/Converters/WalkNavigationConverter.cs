/*
 * Converts a walk Navigation (location, settings and station count) to and from JSON, following
 * StationNavigationConverter's shape with the added count.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DranoRio.Models.Converters
{
    public sealed class WalkNavigationConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return typeof(Entities.Walks.Locations.Navigation).IsAssignableFrom(objectType);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // All three keys are required: SelectToken results go straight to ToObject, and
            // Value<int> fails on a missing "stationCount".
            var jsonObj = JObject.Load(reader);

            // The station count comes with the walk, before its stations are loaded.
            return new Entities.Walks.Locations.Navigation(
                jsonObj.SelectToken("location").ToObject<Entities.Locations.Location>(serializer),
                jsonObj.SelectToken("settings").ToObject<Entities.Walks.Locations.Settings>(serializer)
            ) {
                StationCount = jsonObj["stationCount"].Value<int>()
            };
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var navigation = value as Entities.Walks.Locations.Navigation;

            // Writes its own "navigation" property name, as StationNavigationConverter does.
            writer.WritePropertyName("navigation");
            writer.WriteStartObject();
            // WalkNavigationSettingsConverter and LocationConverter write the "settings" and
            // "location" names themselves; only the count needs a name written here.
            serializer.Serialize(writer, navigation.Settings);
            serializer.Serialize(writer, navigation.Location);
            writer.WritePropertyName("stationCount");
            // The count is written as a JSON number, unlike the settings flags, which go out as
            // strings.
            writer.WriteValue(navigation.StationCount);
            writer.WriteEndObject();
        }
    }
}
