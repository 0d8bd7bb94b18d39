/*
 * Walk settings add fixed order, which locks stations after the one following the last viewed, and
 * fixed entry, which locks all but the first station until it is viewed.
 */
using DranoRio.Models.Converters;
using Newtonsoft.Json;

namespace DranoRio.Models.Entities.Walks.Locations
{
    [JsonConverter(typeof(WalkNavigationSettingsConverter))]
    public class Settings : Models.Entities.Locations.Settings
    {
        public Settings(bool isNavigationEnabled, bool isFixedOrderEnabled, bool isFixedEntryEnabled) : base(isNavigationEnabled)
        {
            IsFixedOrderEnabled = isFixedOrderEnabled;
            IsFixedEntryEnabled = isFixedEntryEnabled;
        }
        public bool IsFixedOrderEnabled { get; set; }
        public bool IsFixedEntryEnabled { get; set; }
    }
}
