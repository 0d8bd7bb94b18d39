/*
 * Converts station Media to and from JSON: a list of images, a list of video assets and one
 * optional audio asset. On read, the audio may be a full Asset object or a plain string, which
 * becomes an Asset built from that string. On write, the object goes under its own "media"
 * property name.
 */
using System;
using System.Collections.Generic;
using DranoRio.Models.Entities.System;
using DranoRio.Utils.Extensions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DranoRio.Models.Converters {
    public sealed class MediaConverter : JsonConverter {
        
        public override bool CanConvert(Type objectType) {
            return typeof(Entities.Stations.Media).IsAssignableFrom(objectType);
        }
        
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
            var jsonObj = JObject.Load(reader);

            // "images" and "videos" must both be present, since ToObject is called on whatever
            // SelectToken returns.
            var media = new Entities.Stations.Media {
                Images = jsonObj.SelectToken("images").ToObject<List<Entities.Stations.Image>>(serializer),
                Videos = jsonObj.SelectToken("videos").ToObject<List<Asset>>(serializer)
            };

            // Audio is assigned only when IsNullOrEmpty returns false for the token; the token's
            // type then picks between the object form and the string form.
            if (!jsonObj["audio"].IsNullOrEmpty())
                media.Audio = jsonObj["audio"].Type == JTokenType.Object
                    ? jsonObj["audio"].ToObject<Asset>(serializer)
                    : new Asset(jsonObj["audio"].Value<string>());

            return media;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
            var media = value as Entities.Stations.Media;
            
            writer.WritePropertyName("media");
            writer.WriteStartObject();

            writer.WritePropertyName("images");
            writer.WriteStartArray();
            // Images and Videos must be non-null here, since both are enumerated.
            foreach (var image in media.Images) {
                serializer.Serialize(writer, image);
            }
            writer.WriteEndArray();

            writer.WritePropertyName("audio");
            // A null Audio is written as a JSON null, so the "audio" key is always present.
            serializer.Serialize(writer, media.Audio);

            writer.WritePropertyName("videos");
            writer.WriteStartArray();
            foreach (var videoAsset in media.Videos) {
                serializer.Serialize(writer, videoAsset);
            }
            writer.WriteEndArray();
                
            writer.WriteEndObject();
        }
    }
}
