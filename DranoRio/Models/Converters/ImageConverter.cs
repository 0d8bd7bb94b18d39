/*
 * Converts station images to and from JSON. ReadJson accepts either a url string, wrapped as an
 * Asset, or a file object read as an Asset, and it replaces null text fields with empty text.
 * WriteJson always writes the file form, so an image read from a url is saved with file on its
 * next write.
 */
using System;
using DranoRio.Models.Entities.System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DranoRio.Models.Converters {
    public sealed class ImageConverter : JsonConverter {
        
        public override bool CanConvert(Type objectType) {
            return typeof(Entities.Stations.Image).IsAssignableFrom(objectType);
        }
        
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
            var jsonObj = JObject.Load(reader);

            // An object with neither url nor file gives no source for the Asset and is rejected;
            // when both keys exist, url wins.
            if (!jsonObj.ContainsKey("url") && !jsonObj.ContainsKey("file"))
                throw new NotSupportedException("Invalid JSON Format for image");

            return new Entities.Stations.Image(
                    jsonObj.ContainsKey("url")
                        ? new Asset(jsonObj["url"].Value<string>())
                        : jsonObj["file"].ToObject<Asset>(serializer)) {
                Title = jsonObj["title"].Value<string>() ?? string.Empty,
                Description = jsonObj["description"].Value<string>() ?? string.Empty,
                Copyright = jsonObj["copyright"].Value<string>() ?? string.Empty
            };
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
            var image = value as Entities.Stations.Image;
            
            writer.WriteStartObject();

            writer.WritePropertyName("file");
            // Only file is written, and ReadJson reads it back through ToObject<Asset>, the object
            // branch of its source choice.
            serializer.Serialize(writer, image.File);
            writer.WritePropertyName("title");
            writer.WriteValue(image.Title);
            writer.WritePropertyName("description");
            writer.WriteValue(image.Description);
            writer.WritePropertyName("copyright");
            writer.WriteValue(image.Copyright);
            
            writer.WriteEndObject();
        }
    }
}
