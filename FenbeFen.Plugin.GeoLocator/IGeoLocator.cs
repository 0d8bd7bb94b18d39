namespace FenbeFen.Plugin.GeoLocator
{
    /// <summary>State of the device's location service.</summary>
    public interface IGeoLocator
    {
        /// <summary>
        /// Gets a boolean value that indicates if the service that provides location data is enabled.
        /// </summary>
        bool IsServiceEnabled { get; }
    }
}
