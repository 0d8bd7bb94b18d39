/*
 * Latitude and longitude doubles for the northeast corner of Bounds.
 */
namespace FenbeFen.Plugin.Directions.Droid.Model
{
    public class Northeast
    {
        public Northeast()
        {
        }

        public double lat { get; set; }
        public double lng { get; set; }
    }
}
