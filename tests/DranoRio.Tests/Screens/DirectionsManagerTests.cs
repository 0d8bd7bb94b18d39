/*
 * Tests DirectionsManager against a GoogleMap subclass that records each polyline it adds. Each
 * route added to the bound collection draws a new line with the manager's width and colour. A
 * route that leaves the collection has its line hidden, not dropped. Assigning a new ItemsSource
 * stops changes to the old collection from drawing anything. Dispose hides every line.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Graphics;
using DranoRio.Droid.Components.UI.Map.Directions;
using FenbeFen.Plugin.Directions;
using FenbeFen.Plugin.Directions.Droid;
using FenbeFen.Plugin.Directions.Request;
using Xunit;

namespace DranoRio.Tests.Screens
{
    /// <summary>
    /// The route lines of the target map and the navigation (TargetMapView, NavigateView) follow
    /// the view model's Directions collection.
    /// </summary>
    public class DirectionsManagerTests
    {
        /// <summary>
        /// Keeps the lines in the order they were added, so an index maps to a route.
        /// </summary>
        private class DrawingMap : GoogleMap
        {
            public List<Polyline> Lines { get; } = new List<Polyline>();

            public override Polyline AddPolyline(PolylineOptions options)
            {
                var line = base.AddPolyline(options);
                Lines.Add(line);
                return line;
            }
        }

        /// <summary>
        /// Builds a route of two points at the given latitude and 0.01 north of it.
        /// </summary>
        private static DirectionsResponse Route(double latitude)
        {
            return new DirectionsResponse(new[] { new MapLocation(latitude, 11.5), new MapLocation(latitude + 0.01, 11.5) }, 1100, 800);
        }

        [Fact]
        public void Lines_follow_the_routes_of_the_bound_collection_and_go_with_the_manager()
        {
            var map = new DrawingMap();
            var directions = new DirectionsManager(map, 7, new Color(unchecked((int)0xFF2266AA)));
            DirectionsResponse r1 = Route(48.1), r2 = Route(48.2), r3 = Route(48.3);
            var routes = new ObservableCollection<BaseDirectionsResponse> { r1, r2 };

            directions.ItemsSource = routes;
            Assert.Equal(2, map.Lines.Count);
            Assert.All(map.Lines, line => Assert.Equal((7f, unchecked((int)0xFF2266AA)), (line.Width, line.Color)));
            // The second line belongs to r2, so lines follow the collection's order.
            Assert.Equal(48.2, map.Lines[1].Points[0].Latitude);

            routes.Remove(r1);
            // Removing r1 hides its line. The list still holds two lines, because a hidden line is
            // not taken out.
            Assert.Equal(new[] { false, true }, map.Lines.ConvertAll(line => line.Visible));

            // The view models clear the collection and append the new routes.
            routes.Clear();
            routes.Add(r3);
            // Clear hides r2's line, and adding r3 draws a third line instead of reusing a hidden
            // one.
            Assert.Equal(new[] { false, false, true }, map.Lines.ConvertAll(line => line.Visible));
            Assert.Equal(48.3, map.Lines[2].Points[0].Latitude);

            // Assigning a new source hides r3's line and draws a fourth line for r1. Adding r2 to
            // the old collection then draws nothing.
            directions.ItemsSource = new ObservableCollection<BaseDirectionsResponse> { r1 };
            routes.Add(r2);
            Assert.Equal(new[] { false, false, false, true }, map.Lines.ConvertAll(line => line.Visible));

            directions.Dispose();
            // After Dispose, no line is left visible.
            Assert.DoesNotContain(true, map.Lines.ConvertAll(line => line.Visible));
        }
    }
}
