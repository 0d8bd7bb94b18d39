/*
 * Station navigation settings add an integer Radius to the base enable flag; the value is stored
 * as given, with no range check.
 */
using DranoRio.Models.Converters;
using DranoRio.Models.Entities.Locations;
using Newtonsoft.Json;

namespace DranoRio.Models.Entities.Stations.Locations
{
    [JsonConverter(typeof(StationNavigationSettingsConverter))]
    public class Settings : Models.Entities.Locations.Settings
    {
        public Settings(bool isNavigationEnabled, int radius) : base(isNavigationEnabled)
        {
            Radius = radius;
        }
        public int Radius { get; set; }
    }
}
