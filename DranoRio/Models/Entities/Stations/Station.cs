/*
 * A map location identified by Uid alone: Equals and GetHashCode compare only Uid, so instances
 * with different translations or flags still count as equal. The explicit IMapLocation members
 * return the station-specific Navigation and Translation as their base types, so map code can
 * treat stations like other locations.
 */
using DranoRio.Models.Converters;
using DranoRio.Models.Entities.Account;
using DranoRio.Models.Entities.Stations.Locations;
using DranoRio.Models.Entities.Translations;
using DranoRio.Models.Interfaces;
using Newtonsoft.Json;

namespace DranoRio.Models.Entities.Stations
{
    [JsonConverter(typeof(StationConverter))]
    public class Station : IMapLocation
    {
        public Station(int uid, Translation translation, Locations.Navigation navigation)
        {
            Uid = uid;
            Navigation = navigation;
            Translation = translation;
        }
        public int Uid { get; }
        public Profile Author { get; set; }
        /// <summary>
        /// Walk navigation reads IsVisited and IsViewed to count progress and lock stations.
        /// </summary>
        public bool IsVisited { get; set; }
        public bool IsViewed { get; set; }
        public Locations.Navigation Navigation { get; set; }
        Models.Entities.Locations.Navigation IMapLocation.Navigation => Navigation;
        public Translation Translation { get; set; }
        Models.Entities.Translations.Translation IMapLocation.Translation => Translation;

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            var station = obj as Station;

            return station != null && Uid == station.Uid;
        }

        public override int GetHashCode()
        {
            return Uid.GetHashCode();
        }
    }
}
