using DranoRio.Models.Entities.Stations;
using DranoRio.Models.Entities.Walks;

namespace DranoRio.Framework.Navigation.Parameters
{
    /// <summary>
    /// The walk to start and the station to start at; Station may be null, and the empty form
    /// carries no walk.
    /// </summary>
    public class WalkStartParameters
    {
        public WalkStartParameters() { }

        /// <summary>
        /// hasStations is passed once the walk's stations are loaded; nothing reads it back.
        /// </summary>
        public WalkStartParameters(Walk walk, Station station, bool hasStations)
        {
            Walk = walk;
            Station = station;
        }
        public Walk Walk { get; }
        public Station Station { get; }
    }
}
