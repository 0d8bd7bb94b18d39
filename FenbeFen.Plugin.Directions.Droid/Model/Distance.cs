/*
 * Pairs a distance's display text with its integer numeric value.
 */
namespace FenbeFen.Plugin.Directions.Droid.Model
{
    public class Distance
    {
        public Distance()
        {
        }

        public string text { get; set; }
        public int value { get; set; }
    }
}
