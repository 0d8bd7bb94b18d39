/*
 * Holds a start point as a latitude and longitude pair of doubles.
 */
namespace FenbeFen.Plugin.Directions.Droid.Model
{
    public class StartLocation
    {
        public StartLocation()
        {
        }

        public double lat { get; set; }
        public double lng { get; set; }
    }
}
