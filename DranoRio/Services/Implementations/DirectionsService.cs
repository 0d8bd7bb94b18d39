using System;
using System.Linq;
using System.Threading.Tasks;
using FenbeFen.Plugin.Directions;
using FenbeFen.Plugin.Directions.Enums;
using FenbeFen.Plugin.Directions.Request;
using DranoRio.Models.Entities.Locations;
using DranoRio.Models.Entities.Stations;
using DranoRio.Models.Entities.Walks;
using DranoRio.Services.Interfaces;

namespace DranoRio.Services.Implementations
{
    /// <summary>
    /// Turns walks and stations into direction requests for the route maker, which answers
    /// through the callback, once per route part for a walk.
    /// </summary>
    public class DirectionsService : IDirectionsService
    {
        protected IRouteMaker RouteMaker { get; }

        public DirectionsService(IRouteMaker routeMaker)
        {
            RouteMaker = routeMaker;
        }

        /// <summary>
        /// The route runs through the walk's navigable stations in their order. Returns false
        /// without asking when fewer than two of them have a coordinate.
        /// </summary>
        public Task<bool> GetRouteAsync(Walk walk, Action<BaseDirectionsResponse> completition)
        {
            var waypoints = walk.Navigation.NavigableStations
                .Select(station => station.Navigation.Location?.Coordinate)
                .Where(coordinate => coordinate != null)
                .Select(ToMapLocation)
                .ToList();

            if (waypoints.Count < 2)
            {
                return Task.FromResult(false);
            }

            RouteMaker.DirectionsBetween(new DirectionsRequest(waypoints), completition);
            return Task.FromResult(true);
        }

        /// <summary>
        /// A station without a coordinate has no route: the callback gets null.
        /// </summary>
        public Task RouteToAsync(Coordinate origin, Station destination, Action<BaseDirectionsResponse> completition, TransportType transport = TransportType.WALKING)
        {
            var target = destination.Navigation.Location?.Coordinate;

            if (origin == null || target == null)
            {
                completition(null);
                return Task.CompletedTask;
            }

            RouteMaker.DirectionsBetween(new DirectionsRequest(ToMapLocation(origin), ToMapLocation(target), null, transport), completition);
            return Task.CompletedTask;
        }

        private static MapLocation ToMapLocation(Coordinate coordinate) => new MapLocation(coordinate.Latitude, coordinate.Longitude);
    }
}
