using System.Collections.Generic;

namespace FenbeFen.Plugin.Directions.Droid.Model
{
    /// <summary>
    /// Deserialization target for one route; PolylineParserTask reads its legs in order.
    /// </summary>
    public class Route
    {
        public Route()
        {
        }

        public List<Leg> legs { get; set; }
    }
}
