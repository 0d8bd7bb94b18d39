/*
 * Station-specific navigation that reuses the general location navigation, requires station
 * Settings, and serializes through StationNavigationConverter.
 */
namespace DranoRio.Models.Entities.Stations.Locations
{
    using DranoRio.Models.Converters;
    using Newtonsoft.Json;

    [JsonConverter(typeof(StationNavigationConverter))]
    public class Navigation : Entities.Locations.Navigation
    {
        public Navigation(Entities.Locations.Location location, Settings settings) :
            base(location, settings)
        {
        }

        /// <summary>
        /// Casts BaseSettings to the station Settings type.
        /// </summary>
        public Settings Settings => (Settings)this.BaseSettings;
    }
}
