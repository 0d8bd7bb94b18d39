/*
 * Converts a station Translation (language, title, description and media) to and from a bare JSON
 * object. StationConverter writes the "translation" name in front of it.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DranoRio.Models.Converters {
    public sealed class StationTranslationConverter : JsonConverter {
        public override bool CanConvert(Type objectType) {
            return typeof(Entities.Stations.Translation).IsAssignableFrom(objectType);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
            var jsonObj = JObject.Load(reader);

            // Title and description are trimmed on read, so " Old Gate " becomes "Old Gate". Both
            // must be strings rather than null, since Trim is called on them.
            return new Entities.Stations.Translation(jsonObj["language"].Value<string>()) {
                Title = jsonObj["title"].Value<string>().Trim(),
                Description = jsonObj["description"].Value<string>().Trim(),
                Media = jsonObj.SelectToken("media").ToObject<Entities.Stations.Media>(serializer)
            };
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
            var translation = value as Entities.Stations.Translation;

            writer.WriteStartObject();

            writer.WritePropertyName("language");
            writer.WriteValue(translation.Locale);
            
            writer.WritePropertyName("title");
            writer.WriteValue(translation.Title);
            
            writer.WritePropertyName("description");
            writer.WriteValue(translation.Description);

            // MediaConverter writes its own "media" name, which is the key ReadJson reads back.
            serializer.Serialize(writer, translation.Media);

            writer.WriteEndObject();
        }
    }
}
