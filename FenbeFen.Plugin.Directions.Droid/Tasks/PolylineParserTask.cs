/*
 * Turns one route into a DirectionsResponse on a thread-pool task. It sums the leg durations and
 * distances, then decodes every step's encoded polyline and appends the points in order to one
 * array. Any exception yields null. That includes the ArgumentNullException from AddRange when
 * DecodePolyline returns null for a blank string.
 */
using FenbeFen.Plugin.Directions.Droid.Model;
using FenbeFen.Plugin.Directions.Request;
using MvvmCross;
using MvvmCross.Logging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace FenbeFen.Plugin.Directions.Droid.Tasks
{
    public class PolylineParserTask
    {

        public async Task<DirectionsResponse> ExecuteAsync(Route route)
        {
            return await Task.Run(() =>
            {
                try
                {
                    List<MapLocation> locations = new List<MapLocation>();
                    double dis = 0;
                    double time = 0;

                    foreach (var leg in route.legs)
                    {
                        time += leg.duration.value;
                        dis += leg.distance.value;
                        foreach (var step in leg.steps)
                        {
                            locations.AddRange(DecodePolyline(step.polyline.points));
                        }
                    }

                    return new DirectionsResponse(locations.ToArray(), dis, time);
                }
                catch (Exception)
                {
                    return null;
                }



            });
        }

        private List<MapLocation> DecodePolyline(string encodedPoints)
        {
            if (string.IsNullOrWhiteSpace(encodedPoints))
            {
                return null;
            }

            int index = 0;
            char[] polylineChars = encodedPoints.ToCharArray();
            List<MapLocation> poly = new List<MapLocation>();


            int currentLat = 0;
            int currentLng = 0;

            while (index < polylineChars.Length)
            {
                int sum;
                // calculate next latitude
                int sum_temp = 0;
                int shifter = 0;
                do
                {
                    // Each character minus 63 gives a 6-bit chunk: its low five bits are payload,
                    // shifted five bits higher for each later chunk, and bit 32 means another
                    // chunk follows.
                    sum = polylineChars[index++] - 63;
                    sum_temp |= ((sum & 31) << shifter);
                    shifter += 5;
                }
                while (sum >= 32 && index < polylineChars.Length);

                // A latitude that uses up the last character has no longitude, so decoding stops
                // without adding that point.
                if (index >= polylineChars.Length)
                    break;

                // The lowest bit carries the sign: 'A' gives 2, which is even, so +1; '@' gives 1,
                // which is odd, so ~0 = -1. The result is a delta added to the running coordinate.
                currentLat += (sum_temp & 1) == 1 ? ~(sum_temp >> 1) : (sum_temp >> 1);

                // calculate next longitude
                sum_temp = 0;
                shifter = 0;
                do
                {
                    sum = polylineChars[index++] - 63;
                    sum_temp |= ((sum & 31) << shifter);
                    shifter += 5;
                } while (sum >= 32 && index < polylineChars.Length);

                // Unlike the latitude check, this stops only when the string ends while a chunk
                // still signals continuation, so a longitude ending exactly on the last character
                // still yields a point.
                if (index >= polylineChars.Length && sum >= 32)
                    break;

                currentLng += (sum_temp & 1) == 1 ? ~(sum_temp >> 1) : (sum_temp >> 1);

                // Running totals are scaled by 100000, so a total of 3812345 becomes 38.12345.
                MapLocation p = new MapLocation(Convert.ToDouble(currentLat) / 100000.0, Convert.ToDouble(currentLng) / 100000.0);
                poly.Add(p);
            }



            return poly;
        }
    }

}
