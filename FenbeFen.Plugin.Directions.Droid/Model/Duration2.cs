/*
 * Same shape as Duration: a display text plus an integer value.
 */
namespace FenbeFen.Plugin.Directions.Droid.Model
{
    public class Duration2
    {
        public Duration2()
        {
        }

        public string text { get; set; }
        public int value { get; set; }
    }
}
