/*
 * Wraps a single points string describing a polyline's shape.
 */
namespace FenbeFen.Plugin.Directions.Droid.Model
{
    public class Polyline
    {
        public Polyline()
        {
        }

        public string points { get; set; }
    }
}
