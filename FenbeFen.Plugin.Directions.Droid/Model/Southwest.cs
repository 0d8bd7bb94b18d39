/*
 * Latitude and longitude doubles for the southwest corner of Bounds.
 */
namespace FenbeFen.Plugin.Directions.Droid.Model
{
    public class Southwest
    {
        public Southwest()
        {
        }

        public double lat { get; set; }
        public double lng { get; set; }
    }
}
