/*
 * Reads and writes Asset as JSON. A bare string token becomes an asset built from that string, and
 * an object is read field by field. Writing always emits an object, with remoteUrl and
 * specialFolder only for assets that are not internal.
 */
using System;
using DranoRio.Models.Entities.System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DranoRio.Models.Converters {
    public sealed class AssetConverter : JsonConverter {
        
        public override bool CanConvert(Type objectType) {
            return typeof(Asset).IsAssignableFrom(objectType);
        }
        
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
            if (reader.TokenType == JsonToken.String)
                // Used for the migration
                return new Asset(reader.Value.ToString());

            var jsonObj = JObject.Load(reader);

            // localPath is read for every asset; remoteUrl and specialFolder are read only when
            // IsInternal is false, which mirrors what WriteJson emits.
            var asset = new Asset {
                LocalPath = jsonObj["localPath"].Value<string>()
            };

            if (!asset.IsInternal) {
                asset.RemoteUrl = jsonObj["remoteUrl"].Value<string>();
                // An unrecognised folder name leaves specialFolder at the enum's default, Desktop,
                // without any error.
                Enum.TryParse(jsonObj["specialFolder"].Value<string>(), out Environment.SpecialFolder specialFolder);
                asset.SpecialFolder = specialFolder;
            }

            return asset;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
            var asset = value as Asset;
            
            writer.WriteStartObject();

            // Property order differs from the read side, which does not matter because ReadJson
            // loads a whole JObject and looks keys up by name.
            if (!asset.IsInternal) {
                writer.WritePropertyName("remoteUrl");
                writer.WriteValue(asset.RemoteUrl);

                writer.WritePropertyName("specialFolder");
                // The folder is written by its enum name, the form Enum.TryParse in ReadJson reads
                // back.
                writer.WriteValue(asset.SpecialFolder.ToString());
            }

            writer.WritePropertyName("localPath");
            writer.WriteValue(asset.LocalPath);
            
            writer.WriteEndObject();
        }
    }
}
