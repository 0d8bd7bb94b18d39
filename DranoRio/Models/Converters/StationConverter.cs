/*
 * Converts a Station to and from a JSON object with its id, translation, navigation and optional
 * author. Reading hands the nested parts to their converters through the same serializer. Writing
 * relies on those converters to decide which property names they write themselves.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DranoRio.Models.Converters {
    public sealed class StationConverter : JsonConverter {
        
        public override bool CanConvert(Type objectType) {
            return typeof(Entities.Stations.Station).IsAssignableFrom(objectType);
        }
        
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
            var jsonObj = JObject.Load(reader);

            return new Entities.Stations.Station(jsonObj["id"].Value<int>(),
                jsonObj.SelectToken("translation").ToObject<Entities.Stations.Translation>(serializer),
                jsonObj.SelectToken("navigation").ToObject<Entities.Stations.Locations.Navigation>(serializer)) {
                Author = jsonObj.ContainsKey("author") ? jsonObj.SelectToken("author").ToObject<Entities.Account.Profile>(serializer) : null,
            };
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) {
            var station = value as Entities.Stations.Station;
            
            writer.WriteStartObject();

            writer.WritePropertyName("id");
            writer.WriteValue(station.Uid);

            // StationNavigationConverter writes its own "navigation" name, so none is written
            // here. Translation just below is different: its converter writes a bare object, so
            // its name is written first.
            serializer.Serialize(writer, station.Navigation);
            
            writer.WritePropertyName("translation");
            serializer.Serialize(writer, station.Translation);
            
            // A null author is left out, and ReadJson's ContainsKey check reads that back as null.
            if (station.Author != null)
                serializer.Serialize(writer, station.Author);
            
            writer.WriteEndObject();
        }
    }
}
