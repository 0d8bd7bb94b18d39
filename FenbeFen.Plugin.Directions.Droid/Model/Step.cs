namespace FenbeFen.Plugin.Directions.Droid.Model
{
    /// <summary>
    /// Deserialization target for one step of a leg, holding its encoded polyline.
    /// </summary>
    public class Step
    {
        public Step()
        {
        }

        public Polyline polyline { get; set; }
    }
}
