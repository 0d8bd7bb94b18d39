/*
 * Same shape as Distance: a display text plus an integer value.
 */
namespace FenbeFen.Plugin.Directions.Droid.Model
{
    public class Distance2
    {
        public Distance2()
        {
        }

        public string text { get; set; }
        public int value { get; set; }
    }
}
