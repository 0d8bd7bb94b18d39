/*
 * Converts a walk Translation to and from a bare JSON object: language, title, description, a
 * preview asset and three optional links. WalkConverter places it under "translation" or inside
 * "translations". Unlike StationTranslationConverter, it leaves title and description untrimmed.
 * On read it accepts the preview in two forms; on write it emits whatever Asset serialization
 * gives.
 */
using System;
using DranoRio.Models.Entities.System;
using DranoRio.Utils.Extensions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DranoRio.Models.Converters
{
    public sealed class WalkTranslationConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return typeof(Entities.Walks.Translation).IsAssignableFrom(objectType);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var jsonObj = JObject.Load(reader);

            // "language", "title" and "description" are required keys, but a JSON null in title or
            // description reads as null without failing.
            var translation = new Entities.Walks.Translation(jsonObj["language"].Value<string>()) {
                Title = jsonObj["title"].Value<string>(),
                Description = jsonObj["description"].Value<string>()
            };

            // Like a station's audio, the preview is an Asset object or an older plain path.
            if (!jsonObj["preview"].IsNullOrEmpty())
                translation.Preview = jsonObj["preview"].Type == JTokenType.Object
                    ? jsonObj["preview"].ToObject<Asset>(serializer)
                    : new Asset(jsonObj["preview"].Value<string>());

            // The links are optional and stay null when absent.
            if (jsonObj.ContainsKey("website"))
                translation.Website = jsonObj["website"].Value<string>();
            if (jsonObj.ContainsKey("youtube"))
                translation.Youtube = jsonObj["youtube"].Value<string>();
            if (jsonObj.ContainsKey("facebook"))
                translation.Facebook = jsonObj["facebook"].Value<string>();

            return translation;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var translation = value as Entities.Walks.Translation;

            writer.WriteStartObject();

            writer.WritePropertyName("language");
            writer.WriteValue(translation.Locale);

            writer.WritePropertyName("title");
            writer.WriteValue(translation.Title);

            writer.WritePropertyName("description");
            writer.WriteValue(translation.Description);

            writer.WritePropertyName("preview");
            // A null preview is written as a JSON null under "preview".
            serializer.Serialize(writer, translation.Preview);

            // The links are always written, so a null Website goes out as "website": null. On
            // read, ContainsKey is then true and Value<string> gives null again, so the round trip
            // keeps it null.
            writer.WritePropertyName("website");
            writer.WriteValue(translation.Website);

            writer.WritePropertyName("youtube");
            writer.WriteValue(translation.Youtube);

            writer.WritePropertyName("facebook");
            writer.WriteValue(translation.Facebook);

            writer.WriteEndObject();
        }
    }
}
