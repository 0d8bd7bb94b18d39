// Stands in for MvvmCross's Location plugin position report.
using System;

namespace MvvmCross.Plugin.Location
{
    public class MvxGeoLocation
    {
        public MvxCoordinates Coordinates { get; set; }

        public DateTimeOffset Timestamp { get; set; }
    }
}
