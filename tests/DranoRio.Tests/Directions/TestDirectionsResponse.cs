/*
 * Gives BaseDirectionsResponse a concrete type for the serialization tests: fixed unit labels, and
 * no location ever counts as close to the route.
 */
using FenbeFen.Plugin.Directions;
using FenbeFen.Plugin.Directions.Request;

namespace DranoRio.Tests.Directions
{
    /// <summary>A response with the constructor DirectionConverter calls.</summary>
    public class TestDirectionsResponse : BaseDirectionsResponse
    {
        public TestDirectionsResponse(MapLocation[] route, double distance, double estimatedTime) : base(route, distance, estimatedTime)
        {
        }

        public override string LocalizedTimeHUnit => "h";

        public override string LocalizedTimeMinUnit => "min";

        public override bool IsLocationCloseToRoute(MapLocation location, int accuracy = 200) => false;
    }
}
