/*
 * Checks how DirectionsRequest counts its points for IsValid, fills a missing source or
 * destination from the ends of the waypoint list, and turns its points into the ToString text
 * compared as a cache key.
 */
using System.Collections.Generic;
using FenbeFen.Plugin.Directions.Request;
using Xunit;

namespace DranoRio.Tests.Directions
{
    public class DirectionsRequestTests
    {
        private static readonly MapLocation A = new MapLocation(52.5, 13.4);
        private static readonly MapLocation B = new MapLocation(48.1, 11.6);
        private static readonly MapLocation C = new MapLocation(50.1, 8.7);
        private static readonly MapLocation D = new MapLocation(53.6, 10.0);

        [Theory]
        [InlineData(false, false, 0)]
        [InlineData(true, false, 0)]
        [InlineData(false, true, 0)]
        [InlineData(false, false, 1)]
        public void IsValid_rejects_requests_without_enough_points(bool hasSource, bool hasDestination, int waypoints)
        {
            // GetRange gives either no waypoint or just C, so every row has at most one point in
            // all: (false,false,0) has none, the other three have one.
            var request = new DirectionsRequest(hasSource ? A : null, hasDestination ? B : null, new List<MapLocation> { C }.GetRange(0, waypoints));

            Assert.False(request.IsValid);
        }

        [Fact]
        public void IsValid_takes_missing_ends_from_the_waypoints()
        {
            // With no ends given, the first waypoint becomes Source, the last becomes Destination
            // and only the middle stays a waypoint; Locations lists them back in order.
            var request = new DirectionsRequest(new List<MapLocation> { A, C, B });

            Assert.True(request.IsValid);
            Assert.Same(A, request.Source);
            Assert.Same(B, request.Destination);
            Assert.Equal(new[] { C }, request.Waypoints);
            Assert.Equal(new[] { A, C, B }, request.Locations);
        }

        [Fact]
        public void IsValid_fills_only_the_missing_end()
        {
            // The given source is kept and the lone waypoint C becomes the destination, leaving no
            // waypoints.
            var request = new DirectionsRequest(A, null, new List<MapLocation> { C });

            Assert.True(request.IsValid);
            Assert.Same(A, request.Source);
            Assert.Same(C, request.Destination);
            Assert.Empty(request.Waypoints);
        }

        [Fact]
        public void Reordered_or_repeated_waypoints_give_another_cache_key()
        {
            // Order and repetition both count: C,D differs from D,C, and two copies of C differ
            // from none.
            var key = new DirectionsRequest(A, B, new List<MapLocation> { C, D }).ToString();

            Assert.NotEqual(key, new DirectionsRequest(A, B, new List<MapLocation> { D, C }).ToString());
            Assert.NotEqual(new DirectionsRequest(A, B).ToString(), new DirectionsRequest(A, B, new List<MapLocation> { C, C }).ToString());
        }
    }
}
