// Stand-in for the Google Directions API (directions/json): a route through the requested points
// made of straight legs, with real distances, durations by travel mode and encoded polylines.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;

using Newtonsoft.Json.Linq;

namespace Stubs.Server
{
    /// <summary>
    /// Answers origin, destination, waypoints (lat,lng joined by "|") and mode with status OK and
    /// one route, one leg per pair of points and one step per leg. Bad input gives Google's error
    /// statuses: REQUEST_DENIED without a key, INVALID_REQUEST for a missing point or an unknown
    /// mode, NOT_FOUND for a point that is no coordinate, MAX_WAYPOINTS_EXCEEDED past 25 waypoints.
    /// </summary>
    public class DirectionsApi
    {
        private const double EarthRadius = 6371008.8;
        private const int MaxWaypoints = 25;

        /// <summary>
        /// Metres per second: 5 km/h walking, 15 km/h cycling, 40 km/h driving, 25 km/h transit.
        /// </summary>
        private static readonly Dictionary<string, double> Speeds = new Dictionary<string, double>
        {
            ["walking"] = 5 / 3.6,
            ["bicycling"] = 15 / 3.6,
            ["driving"] = 40 / 3.6,
            ["transit"] = 25 / 3.6
        };

        public StubResponse Handle(HttpListenerRequest request)
        {
            var query = HttpUtility.ParseQueryString(request.Url.Query);
            if (string.IsNullOrEmpty(query["key"]))
            {
                // Any non-empty key passes this check, while Google also answers REQUEST_DENIED
                // for a key that is not valid.
                return Status("REQUEST_DENIED", "The request is missing an API key.");
            }
            var mode = query["mode"] ?? "driving";
            if (!Speeds.ContainsKey(mode) || string.IsNullOrEmpty(query["origin"]) || string.IsNullOrEmpty(query["destination"]))
            {
                return Status("INVALID_REQUEST", "origin, destination and a known mode are required.");
            }

            // Via points are kept here as ordinary stops, so each one starts a new leg, while
            // Google keeps via points inside a single leg; the optimize: entry is only dropped,
            // and the stops are never reordered.
            var waypoints = (query["waypoints"] ?? "").Split('|', StringSplitOptions.RemoveEmptyEntries)
                .Where(w => !w.StartsWith("optimize:"))
                .Select(w => w.StartsWith("via:") ? w.Substring(4) : w)
                .ToList();
            if (waypoints.Count > MaxWaypoints)
            {
                return Status("MAX_WAYPOINTS_EXCEEDED", $"At most {MaxWaypoints} waypoints are allowed.");
            }

            var texts = new[] { query["origin"] }.Concat(waypoints).Append(query["destination"]).ToList();
            var points = texts.Select(ParsePoint).ToList();
            if (points.Any(p => p == null))
            {
                return Status("NOT_FOUND", "A point is not a coordinate.");
            }

            var route = Route(points.Select(p => p.Value).ToList(), mode);
            return StubResponse.Json(200, new JObject
            {
                ["geocoded_waypoints"] = new JArray(texts.Select(_ => new JObject { ["geocoder_status"] = "OK" })),
                ["routes"] = new JArray(route),
                ["status"] = "OK"
            });
        }

        /// <summary>
        /// "lat,lng" in invariant notation, within the valid ranges; null otherwise.
        /// </summary>
        public static (double Lat, double Lng)? ParsePoint(string text)
        {
            var parts = text.Split(',');
            if (parts.Length == 2 &&
                double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var lat) &&
                double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var lng) &&
                Math.Abs(lat) <= 90 && Math.Abs(lng) <= 180)
            {
                return (lat, lng);
            }
            return null;
        }

        /// <summary>
        /// Great-circle (haversine) distance in metres.
        /// </summary>
        public static double Distance((double Lat, double Lng) a, (double Lat, double Lng) b)
        {
            double Rad(double degrees) => degrees * Math.PI / 180;
            var h = Math.Pow(Math.Sin(Rad(b.Lat - a.Lat) / 2), 2) +
                Math.Cos(Rad(a.Lat)) * Math.Cos(Rad(b.Lat)) * Math.Pow(Math.Sin(Rad(b.Lng - a.Lng) / 2), 2);
            return 2 * EarthRadius * Math.Asin(Math.Min(1, Math.Sqrt(h)));
        }

        /// <summary>
        /// Google's polyline encoding: coordinates scaled by 1e5 as deltas, zig-zag signed, in
        /// 5-bit groups with 0x20 as continuation bit, offset by 63.
        /// </summary>
        public static string Encode(IEnumerable<(double Lat, double Lng)> points)
        {
            var text = new StringBuilder();
            long lastLat = 0, lastLng = 0;
            foreach (var point in points)
            {
                long lat = (long)Math.Round(point.Lat * 1e5), lng = (long)Math.Round(point.Lng * 1e5);
                EncodeValue(lat - lastLat, text);
                EncodeValue(lng - lastLng, text);
                lastLat = lat;
                lastLng = lng;
            }
            return text.ToString();
        }

        private static void EncodeValue(long delta, StringBuilder text)
        {
            var value = delta < 0 ? ~(delta << 1) : delta << 1;
            while (value >= 0x20)
            {
                text.Append((char)((0x20 | (value & 0x1f)) + 63));
                value >>= 5;
            }
            text.Append((char)(value + 63));
        }

        private static JObject Route(List<(double Lat, double Lng)> points, string mode)
        {
            var legs = new JArray();
            for (var i = 1; i < points.Count; i++)
            {
                var from = points[i - 1];
                var to = points[i];
                var meters = (int)Math.Round(Distance(from, to));
                var seconds = (int)Math.Round(meters / Speeds[mode]);
                var step = new JObject
                {
                    ["distance"] = DistanceJson(meters),
                    ["duration"] = DurationJson(seconds),
                    ["start_location"] = PointJson(from),
                    ["end_location"] = PointJson(to),
                    ["polyline"] = new JObject { ["points"] = Encode(new[] { from, to }) },
                    ["travel_mode"] = mode.ToUpperInvariant(),
                    ["html_instructions"] = "Straight ahead"
                };
                legs.Add(new JObject
                {
                    ["distance"] = DistanceJson(meters),
                    ["duration"] = DurationJson(seconds),
                    ["start_location"] = PointJson(from),
                    ["end_location"] = PointJson(to),
                    ["steps"] = new JArray(step)
                });
            }

            return new JObject
            {
                ["bounds"] = new JObject
                {
                    ["northeast"] = PointJson((points.Max(p => p.Lat), points.Max(p => p.Lng))),
                    ["southwest"] = PointJson((points.Min(p => p.Lat), points.Min(p => p.Lng)))
                },
                ["legs"] = legs,
                ["overview_polyline"] = new JObject { ["points"] = Encode(points) },
                ["summary"] = "Straight legs",
                ["warnings"] = new JArray(),
                ["waypoint_order"] = new JArray(Enumerable.Range(0, points.Count - 2))
            };
        }

        private static JObject PointJson((double Lat, double Lng) point) => new JObject { ["lat"] = point.Lat, ["lng"] = point.Lng };

        private static JObject DistanceJson(int meters)
        {
            var text = meters < 1000
                ? $"{meters} m"
                : (meters / 1000.0).ToString("0.#", CultureInfo.InvariantCulture) + " km";
            return new JObject { ["text"] = text, ["value"] = meters };
        }

        private static JObject DurationJson(int seconds)
        {
            var minutes = Math.Max(1, (int)Math.Round(seconds / 60.0));
            var text = minutes < 60
                ? $"{minutes} {(minutes == 1 ? "min" : "mins")}"
                : $"{minutes / 60} {(minutes / 60 == 1 ? "hour" : "hours")} {minutes % 60} mins";
            return new JObject { ["text"] = text, ["value"] = seconds };
        }

        private static StubResponse Status(string status, string message)
        {
            return StubResponse.Json(200, new JObject { ["error_message"] = message, ["routes"] = new JArray(), ["status"] = status });
        }
    }
}
