/*
 * Holds the northeast and southwest corner points of a bounding box.
 */
namespace FenbeFen.Plugin.Directions.Droid.Model
{
    public class Bounds
    {
        public Bounds()
        {
        }

        public Northeast northeast { get; set; }
        public Southwest southwest { get; set; }
    }
}
