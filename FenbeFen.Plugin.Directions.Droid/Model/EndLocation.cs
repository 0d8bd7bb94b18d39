/*
 * Holds an end point as a latitude and longitude pair of doubles.
 */
namespace FenbeFen.Plugin.Directions.Droid.Model
{
    public class EndLocation
    {
        public EndLocation()
        {
        }

        public double lat { get; set; }
        public double lng { get; set; }
    }
}
