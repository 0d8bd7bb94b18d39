/*
 * Top-level deserialized directions reply: its routes plus the status string that is checked for
 * "OK".
 */
using System.Collections.Generic;

namespace FenbeFen.Plugin.Directions.Droid.Model
{
    public class RootObject
    {
        public RootObject()
        {
        }

        public List<Route> routes { get; set; }
        public string status { get; set; }
    }
}
