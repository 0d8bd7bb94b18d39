/*
 * Exposes read-only navigation settings from the locations entity model.
 */
using DranoRio.Models.Entities.Locations;

namespace DranoRio.Models.Interfaces {

    public interface INavigation {
        Settings Settings { get; }
    }

}
