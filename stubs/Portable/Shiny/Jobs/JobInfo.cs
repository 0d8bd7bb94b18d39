// Stands in for Shiny's description of a background job: its type, name, conditions and parameters.
using System;
using System.Collections.Generic;

namespace Shiny.Jobs
{
    public class JobInfo
    {
        public JobInfo(Type jobType, string identifier = null)
        {
            Type = jobType;
            Identifier = identifier ?? jobType.FullName;
        }

        public Type Type { get; }

        public string Identifier { get; }

        public bool BatteryNotLow { get; set; }

        public bool DeviceCharging { get; set; }

        public InternetAccess RequiredInternetAccess { get; set; }

        public TimeSpan? PeriodicTime { get; set; }

        public bool Repeat { get; set; }

        public IDictionary<string, object> Parameters { get; set; } = new Dictionary<string, object>();
    }
}
