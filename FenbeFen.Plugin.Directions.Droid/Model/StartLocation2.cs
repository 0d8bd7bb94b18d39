/*
 * Same latitude and longitude pair as StartLocation, under a separate type.
 */
namespace FenbeFen.Plugin.Directions.Droid.Model
{
    public class StartLocation2
    {
        public StartLocation2()
        {
        }

        public double lat { get; set; }
        public double lng { get; set; }
    }
}
