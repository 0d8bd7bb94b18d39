/*
 * An item placeable on a map, exposing its id, translation and navigation data read-only.
 */
using DranoRio.Models.Entities.Locations;
using DranoRio.Models.Entities.Translations;

namespace DranoRio.Models.Interfaces {

    public interface IMapLocation {
        int Uid { get; }
        Translation Translation { get; }
        Navigation Navigation { get; }
    }

}
