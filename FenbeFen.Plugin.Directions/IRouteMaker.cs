/*
 * Contract for producing directions: results arrive through the completion handler, not a return
 * value.
 */
using System;
using FenbeFen.Plugin.Directions.Request;

namespace FenbeFen.Plugin.Directions
{
    public interface IRouteMaker
    {
        void DirectionsBetween(DirectionsRequest request, Action<BaseDirectionsResponse> completitionHandler, bool isCacheEnabled = true);
    }
}
