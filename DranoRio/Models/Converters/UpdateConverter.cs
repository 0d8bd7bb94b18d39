/*
 * Converts an Update, made of a required-update flag and a last-update time, to and from a bare
 * JSON object.
 */
using System;
using DranoRio.Models.Entities.System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DranoRio.Models.Converters {
    public sealed class UpdateConverter : JsonConverter {
        
        public override bool CanConvert(Type objectType) {
            return typeof(Update).IsAssignableFrom(objectType);
        }
        
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
            var jsonObj = JObject.Load(reader);

            return new Update(
                jsonObj["isUpdateRequired"].Value<bool>(),
                jsonObj["lastUpdatedAt"].Value<DateTime>().ToUniversalTime()
            );
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
            var update = value as Update;
            
            writer.WriteStartObject();
            
            writer.WritePropertyName("isUpdateRequired");
            // The "isUpdateRequired" key carries IsAvailable as the string "true" or "false",
            // which Value<bool> parses back on read.
            writer.WriteValue(update.IsAvailable ? "true" : "false");
            
            writer.WritePropertyName("lastUpdatedAt");
            writer.WriteValue(update.LastUpdatedAt);
            
            writer.WriteEndObject();
        }
    }
}
