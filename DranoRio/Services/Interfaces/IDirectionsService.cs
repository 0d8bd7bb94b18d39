/*
 * Route requests whose responses arrive through a callback, not as the task result. One routes a
 * whole walk. The other routes from a coordinate to a station, walking by default.
 */
using System.Threading.Tasks;
using FenbeFen.Plugin.Directions;
using FenbeFen.Plugin.Directions.Enums;
using DranoRio.Models.Entities.Locations;
using DranoRio.Models.Entities.Stations;
using DranoRio.Models.Entities.Walks;

namespace DranoRio.Services.Interfaces {

    public interface IDirectionsService {

        Task<bool> GetRouteAsync(Walk walk, System.Action<BaseDirectionsResponse> completition);
        Task RouteToAsync(Coordinate origin, Station destination, System.Action<BaseDirectionsResponse> completition, TransportType transport = TransportType.WALKING);
    }

}
