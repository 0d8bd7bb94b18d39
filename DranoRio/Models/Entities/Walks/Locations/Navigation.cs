/*
 * Keeps a walk's ordered stations and derives progress from them: viewed and visited counts,
 * completion, and the stations locked by fixed order or fixed entry. The walk settings, read
 * through a cast of BaseSettings, decide which rules apply.
 */
using DranoRio.Models.Converters;
using DranoRio.Models.Entities.Locations;
using DranoRio.Models.Entities.Stations;
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using System.Linq;

namespace DranoRio.Models.Entities.Walks.Locations
{
    [JsonConverter(typeof(WalkNavigationConverter))]
    public class Navigation : Models.Entities.Locations.Navigation
    {
        private ObservableCollection<Station> _stations;

        public Navigation(Location location, Settings settings) : base(location, settings)
        {
            _stations = new ObservableCollection<Station>();
        }

        /// <summary>
        /// Throws InvalidCastException if BaseSettings is not walk settings.
        /// </summary>
        public Settings Settings => (Settings)BaseSettings;

        public int StationCount { get; set; }

        public ObservableCollection<Station> Stations
        {
            get => _stations;
            set
            {
                _stations = value;
                // Replacing the list turns walk navigation off when no station is navigable, and
                // never turns it back on. The constructor's empty list skips this check.
                if (Settings.IsNavigationEnabled)
                    Settings.IsNavigationEnabled = HasNavigableStations;
            }
        }

        public bool HasNavigableStations => Stations.Where(s => s.Navigation.Settings.IsNavigationEnabled).Count() > 0;
        public int ViewedStationCount => Stations.Where(s => s.IsViewed).Count();
        public int VisitedStationCount => Stations.Where(s => s.Navigation.Settings.IsNavigationEnabled && s.IsVisited).Count();

        public bool IsCompleted
        {
            get
            {
                // A navigable station counts when visited and any other station when viewed; an
                // empty list counts as completed.
                if (Settings.IsNavigationEnabled)
                    return Stations.Where(s => (s.Navigation.Settings.IsNavigationEnabled && s.IsVisited) || (!s.Navigation.Settings.IsNavigationEnabled && s.IsViewed)).Count() == Stations.Count;
                // Without navigation, every station must be viewed.
                return ViewedStationCount == Stations.Count;
            }
        }

        public Station[] DisabledStations
        {
            get
            {
                if (Settings.IsFixedOrderEnabled)
                {
                    // The last viewed index plus 2 keeps the next station open. Example: with five
                    // stations and index 1 last viewed, stations 3 and 4 are locked; with none
                    // viewed, -1 + 2 = 1 locks all but the first. An index past the end falls
                    // through to the fixed-entry check.
                    var index = LastViewedPointInRoute + 2;
                    if (index < Stations.Count)
                        return Stations.ToList().GetRange(index, Stations.Count - index).ToArray();
                }
                // Fixed entry locks everything but the first station until it is viewed; with no
                // stations loaded none is locked.
                if (Settings.IsFixedEntryEnabled && Stations.Count > 0 && !Stations.First().IsViewed)
                {
                    return Stations.ToList().GetRange(1, Stations.Count - 1).ToArray();
                }
                return new Station[] { };
            }
        }
        public Station[] NavigableStations => Stations.Where(s => s.Navigation.Settings.IsNavigationEnabled).ToArray();
        /// <summary>
        /// IndexOf(null) gives -1 when nothing is viewed; since Station equality uses Uid, it finds
        /// the first station with that Uid.
        /// </summary>
        public int LastViewedPointInRoute => Stations.IndexOf(Stations.Where(s => s.IsViewed).LastOrDefault());

        public Station GetStationById(int uid) => Stations.Where(s => s.Uid == uid).FirstOrDefault();
    }
}
