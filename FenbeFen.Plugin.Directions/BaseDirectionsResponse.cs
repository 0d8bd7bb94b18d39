/*
 * Holds a computed route as a point array with its length in meters and travel time in seconds,
 * and formats both for display. Subclasses supply the proximity check and the localized hour and
 * minute units. The JSON converter attached to this type creates instances through a (route,
 * distance, time) signature, so each subclass needs a public constructor of that shape.
 */
using System;
using System.Globalization;
using System.Text;
using FenbeFen.Plugin.Directions.JsonConverters;
using FenbeFen.Plugin.Directions.Request;
using Newtonsoft.Json;

namespace FenbeFen.Plugin.Directions
{
    [JsonConverter(typeof(DirectionConverter))]

    public abstract class BaseDirectionsResponse
    {
        public abstract bool IsLocationCloseToRoute(MapLocation location, int accuracy = 200);
        
        public MapLocation[] Route { get; protected set; }
        
        /// <summary> 
        /// Distance in meters
        /// </summary>
        public double Distance { get; protected set; }
        
        /// <summary>
        /// Estimated Time in seconds
        /// </summary>
        public double EstimatedTime { get; protected set; }

        protected BaseDirectionsResponse(MapLocation[] route, double distance, double estimatedTime)
        {
            Route = route;
            Distance = distance;
            EstimatedTime = estimatedTime;
        }


        public string PrettyDistance
        {
            get
            {
                // Metric regions show meters below 1000 and kilometers with two decimals from 1000
                // up, e.g. 1500 gives "1.50 km" and 800 gives "800 m"; other regions show miles,
                // e.g. 3218.688 m gives "2.00 miles".
                if (RegionInfo.CurrentRegion.IsMetric)
                {
                    if(Distance >= 1000)
                        return string.Format("{0:0.00} {1}", Distance / 1000, DistanceType);
                    else
                        return string.Format("{0} {1}", Distance, DistanceType);
                }

                return string.Format("{0:0.00} {1}", Distance / 1609.344, DistanceType);
            }
        }

        public string DistanceType
        {
            get
            {
                if (RegionInfo.CurrentRegion.IsMetric)
                {
                    return Distance >= 1000 ? "km" : "m";
                }
                
                return "miles";
            }
        }

        public abstract string LocalizedTimeHUnit
        {
            get;
        }

        public abstract string LocalizedTimeMinUnit
        {
            get;
        }


        public string PrettyEstimatedTime
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                // Whole days are folded into hours and seconds are dropped: 90061 s is 1 day, 1
                // hour and 1 minute, giving "25 h 1 min" with the subclass units; under an hour
                // only minutes appear, so 59 s gives 0 minutes.
                TimeSpan duration = TimeSpan.FromSeconds(EstimatedTime);
                if(duration.Days > 0 || duration.Hours > 0)
                    sb.AppendFormat("{0} {1} ", (duration.Days * 24) + duration.Hours, LocalizedTimeHUnit);

                sb.AppendFormat("{0} {1}", duration.Minutes, LocalizedTimeMinUnit);

                return sb.ToString();
            }
        }  
    }
}
