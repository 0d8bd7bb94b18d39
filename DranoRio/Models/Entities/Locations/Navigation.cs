/*
 * Abstract base pairing a location with navigation settings; the explicit interface member exposes
 * BaseSettings, so subclasses can declare a typed Settings property.
 */
using DranoRio.Models.Interfaces;

namespace DranoRio.Models.Entities.Locations
{
    public abstract class Navigation : INavigation
    {
        public Navigation(Location location, Settings settings)
        {
            Location = location;
            BaseSettings = settings;
        }
        public Location Location { get; set; }
        public Settings BaseSettings { get; set; }
        Settings INavigation.Settings => BaseSettings;
    }
}
