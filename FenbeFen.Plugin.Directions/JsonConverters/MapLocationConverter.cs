/*
 * Writes a map point as a JSON object with lat and lng as strings in invariant culture and reads
 * such an object back into a new point.
 */
using System;
using System.Globalization;
using FenbeFen.Plugin.Directions.Request;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace FenbeFen.Plugin.Directions.JsonConverters
{
    public class MapLocationConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            // Also matches any subclass of MapLocation.
            return typeof(MapLocation).IsAssignableFrom(objectType);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            JObject jo = JObject.Load(reader);
            // Parsing uses invariant format and allows a sign, decimal point and exponent, as
            // WriteJson writes coordinates below 0.0001 in exponent notation.
            return new MapLocation(
                double.Parse(jo["lat"].ToString(), NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign | NumberStyles.AllowExponent, NumberFormatInfo.InvariantInfo),
                double.Parse(jo["lng"].ToString(), NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign | NumberStyles.AllowExponent, NumberFormatInfo.InvariantInfo)
            );
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            MapLocation loc = value as MapLocation;

            writer.WriteStartObject();
            
            writer.WritePropertyName("lat");
            // Written as strings, not JSON numbers; e.g. 52.5 becomes "52.5" and 0.00005 becomes
            // "5E-05" whatever the current culture.
            writer.WriteValue(loc.Lat.ToString(NumberFormatInfo.InvariantInfo));
            
            writer.WritePropertyName("lng");
            writer.WriteValue(loc.Lng.ToString(NumberFormatInfo.InvariantInfo));
            
            writer.WriteEndObject();
        }
    }
}
