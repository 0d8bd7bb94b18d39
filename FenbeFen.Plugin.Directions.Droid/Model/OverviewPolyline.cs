/*
 * Wraps a single points string describing an overview polyline's shape.
 */
namespace FenbeFen.Plugin.Directions.Droid.Model
{
    public class OverviewPolyline
    {
        public OverviewPolyline()
        {
        }

        public string points { get; set; }
    }
}
