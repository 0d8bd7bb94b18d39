using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DranoRio.Models.Converters
{
    public sealed class WalkConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return typeof(Entities.Walks.Walk).IsAssignableFrom(objectType);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var jsonObj = JObject.Load(reader);

            var walk = new Entities.Walks.Walk(jsonObj["id"].Value<int>(),
                jsonObj.SelectToken("translation").ToObject<Entities.Walks.Translation>(serializer),
                jsonObj.SelectToken("navigation").ToObject<Entities.Walks.Locations.Navigation>(serializer)) {
                Slug = jsonObj["slug"].Value<string>(),
                Translations = jsonObj.SelectToken("translations").ToObject<List<Entities.Walks.Translation>>(serializer),
                Author = jsonObj.SelectToken("author").ToObject<Entities.Account.Profile>(serializer)
            };

            // Stations come only with "include=stations" and are set after the navigation
            // settings, because setting them switches navigation off when none is navigable. An
            // empty list is what a walk without loaded stations is written with, so it leaves
            // navigation as it was.
            var stations = jsonObj["stations"] as JArray;
            if (stations != null && stations.Count > 0)
                walk.Stations = stations.ToObject<ObservableCollection<Entities.Stations.Station>>(serializer);

            return walk;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var walk = value as Entities.Walks.Walk;

            writer.WriteStartObject();

            writer.WritePropertyName("id");
            writer.WriteValue(walk.Uid);

            writer.WritePropertyName("slug");
            writer.WriteValue(walk.Slug);

            writer.WritePropertyName("translation");
            serializer.Serialize(writer, walk.Translation);

            writer.WritePropertyName("translations");
            serializer.Serialize(writer, walk.Translations);

            // WalkNavigationConverter and ProfileConverter write their own property names.
            serializer.Serialize(writer, walk.Navigation);
            serializer.Serialize(writer, walk.Author);

            // Always written, even empty: the offline reader removes this property to leave the
            // stations out and fails when it is missing.
            writer.WritePropertyName("stations");
            serializer.Serialize(writer, walk.Stations);

            writer.WriteEndObject();
        }
    }
}
