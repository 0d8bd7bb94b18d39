using System.Collections.Generic;

namespace FenbeFen.Plugin.Directions.Droid.Model
{
    /// <summary>
    /// Deserialization target for the route between two stops; its distance and duration values
    /// are summed as the route's.
    /// </summary>
    public class Leg
    {
        public Leg()
        {
        }

        public Distance distance { get; set; }
        public Duration duration { get; set; }
        public List<Step> steps { get; set; }
    }
}
