/*
 * Same latitude and longitude pair as EndLocation, under a separate type.
 */
namespace FenbeFen.Plugin.Directions.Droid.Model
{
    public class EndLocation2
    {
        public EndLocation2()
        {
        }

        public double lat { get; set; }
        public double lng { get; set; }
    }
}
