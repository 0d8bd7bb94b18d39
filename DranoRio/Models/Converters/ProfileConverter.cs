/*
 * Converts an account Profile to and from JSON under its own "author" property name.
 * StationConverter relies on that name when it serializes a station's author without writing one.
 * On read, "id" and "name" are required and "hasActiveBranding" is optional.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DranoRio.Models.Converters {
    public sealed class ProfileConverter : JsonConverter {
        
        public override bool CanConvert(Type objectType) {
            return typeof(Entities.Account.Profile).IsAssignableFrom(objectType);
        }
        
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
            var jsonObj = JObject.Load(reader);
            return new Entities.Account.Profile(jsonObj["id"].Value<int>(), jsonObj["name"].Value<string>()) {
                HasActiveBranding = GetMigratedHasActiveBrandingFieldValue(jsonObj)
            };
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
            var profile = value as Entities.Account.Profile;
            
            writer.WritePropertyName("author");
            writer.WriteStartObject();
            writer.WritePropertyName("id");
            writer.WriteValue(profile.Uid);
            writer.WritePropertyName("name");
            writer.WriteValue(profile.Name);
            writer.WritePropertyName("hasActiveBranding");
            // The flag is written as the string "true" or "false"; Value<bool> converts such a
            // string token back to a bool on read.
            writer.WriteValue(profile.HasActiveBranding ? "true" : "false");
            writer.WriteEndObject();
        }

        /// <summary>
        /// A missing key gives false, so an object without the flag reads as having no active
        /// branding.
        /// </summary>
        private bool GetMigratedHasActiveBrandingFieldValue(JObject item) {
            return item.ContainsKey("hasActiveBranding") && item["hasActiveBranding"].Value<bool>();
        }
    }
}
