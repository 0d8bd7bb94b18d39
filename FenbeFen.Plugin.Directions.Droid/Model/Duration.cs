/*
 * Pairs a duration's display text with its integer numeric value.
 */
namespace FenbeFen.Plugin.Directions.Droid.Model
{
    public class Duration
    {
        public Duration()
        {
        }

        public string text { get; set; }
        public int value { get; set; }
    }
}
