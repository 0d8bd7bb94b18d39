namespace FenbeFen.Plugin.GeoFence
{
    /// <summary>Tells whether one point lies within a radius around another.</summary>
    public interface IGeoFence
    {
        /// <summary>True when the source lies within radius metres of the destination.</summary>
        bool IsInRange(double sourceLat, double sourceLng, double destLat, double destLng, int radius);
    }
}
