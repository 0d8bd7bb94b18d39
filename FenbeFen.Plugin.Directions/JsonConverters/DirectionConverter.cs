/*
 * Converts any route response to and from JSON with distance, estimatedTravelTime and a route
 * object whose data array holds the points, each written through the point converter.
 */
using System;
using System.Collections.Generic;
using FenbeFen.Plugin.Directions.Request;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace FenbeFen.Plugin.Directions.JsonConverters
{
    public class DirectionConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return typeof(BaseDirectionsResponse).IsAssignableFrom(objectType);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            JObject jo = JObject.Load(reader);

            // Reading expects the same nesting that WriteJson produces, with the points under
            // route.data.
            var jsonLocations = jo.SelectToken("route")["data"];
            List<MapLocation> mapLocations = jsonLocations.ToObject<List<MapLocation>>();
            
            // Builds the requested concrete type by reflection with (MapLocation[], double,
            // double) arguments, so every subclass needs a public constructor of that shape.
            return Activator.CreateInstance(objectType, mapLocations.ToArray(), double.Parse(jo["distance"].ToString()), double.Parse(jo["estimatedTravelTime"].ToString()));
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            BaseDirectionsResponse direction = value as BaseDirectionsResponse;

            writer.WriteStartObject();

            writer.WritePropertyName("distance");
            writer.WriteValue(direction.Distance);
            
            writer.WritePropertyName("estimatedTravelTime");
            writer.WriteValue(direction.EstimatedTime);

            writer.WritePropertyName("route");
            writer.WriteStartObject();

            writer.WritePropertyName("data");
            writer.WriteStartArray();

            // Each point goes through the serializer so MapLocationConverter writes it as lat and
            // lng strings.
            foreach(MapLocation loc in direction.Route)
            {
                serializer.Serialize(writer, loc);
            }
            
            writer.WriteEndArray();
            writer.WriteEndObject();

            writer.WriteEndObject();
        }
    }
}
