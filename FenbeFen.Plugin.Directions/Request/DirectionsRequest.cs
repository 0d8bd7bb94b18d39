/*
 * Describes a route query as optional start and end points, ordered intermediate waypoints and a
 * transport type. IsValid both checks and normalizes the request, taking missing ends from the
 * waypoint list, and Locations gives the full ordered point list. Equality and hashing cover ends,
 * type and waypoints in order, and ToString returns the hash as text, which the route maker uses
 * in its cache key.
 */
using System;
using System.Collections.Generic;
using FenbeFen.Plugin.Directions.Enums;

namespace FenbeFen.Plugin.Directions.Request
{
    public class DirectionsRequest
    {
        public MapLocation Source { get; set; }
        public MapLocation Destination { get; set; }
        public List<MapLocation> Waypoints { get; set; }
        public TransportType Type { get; set; }


        public DirectionsRequest()
        {
            Waypoints = new List<MapLocation>();
            Type = TransportType.WALKING;
        }

        /// <summary>
        /// Both ends start null, so a later IsValid call takes them from the first and last
        /// waypoints.
        /// </summary>
        public DirectionsRequest(List<MapLocation> waypoints, TransportType type = TransportType.WALKING)
            : this(null, null, waypoints, type)
        { }

        public DirectionsRequest(MapLocation source, MapLocation destination, List<MapLocation> waypoints = null, TransportType type = TransportType.WALKING)
        {
            Source = source;
            Destination = destination;
            // A null list becomes empty so the Count checks below work when no waypoints are
            // passed.
            Waypoints = waypoints == null ? new List<MapLocation>() : waypoints;
            Type = type;
        }

        public bool IsValid
        {
            get
            {
                // One missing end needs at least one waypoint, and both ends missing needs two,
                // one for each end.
                if ((Source == null || Destination == null) && Waypoints.Count == 0)
                {
                    return false;
                }
                if (Source == null && Destination == null && Waypoints.Count < 2)
                {
                    return false;
                }
                
                // Normalizes in place: with no ends and waypoints [A, B, C], Source becomes A,
                // Destination becomes C and Waypoints is left as [B]. A later call finds both ends
                // set and changes nothing, but the hash and cache key differ before and after the
                // first call.
                if (Source == null || Destination == null)
                {
                    if (Source == null)
                    {
                        Source = Waypoints[0];
                        Waypoints.RemoveAt(0);
                    }
                    if (Destination == null)
                    {
                        Destination = Waypoints[Waypoints.Count - 1];
                        Waypoints.RemoveAt(Waypoints.Count - 1);
                    }
                }

                return true;
            }
        }

        public List<MapLocation> Locations
        {
            get
            {
                // Order is Source, waypoints, Destination, with missing ends left out.
                List<MapLocation> res = new List<MapLocation>();
                if (Source != null)
                {
                    res.Add(Source);
                }
                if (Waypoints.Count > 0)
                {
                    res.AddRange(Waypoints);
                }
                if (Destination != null)
                {
                    res.Add(Destination);
                }
                return res;
            }
        }

        public override string ToString()
        {
            // The text of the hash, so requests equal under Equals give the same string.
            return GetHashCode().ToString();
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (obj is DirectionsRequest)
            {
                DirectionsRequest o = obj as DirectionsRequest;
                // Ends are compared with MapLocation.Equals, and waypoints with Equals in order.
                if (Equals(o.Source, this.Source) && Equals(o.Destination, this.Destination) && o.Type == this.Type)
                {
                    if (Waypoints.Count == 0 && o.Waypoints.Count == 0)
                    {
                        return true;
                    }
                    if (Waypoints.Count != o.Waypoints.Count)
                    {
                        return false;
                    }
                    for (int i = 0; i < Waypoints.Count; i++)
                    {
                        if (!Waypoints[i].Equals(o.Waypoints[i]))
                        {
                            return false;
                        }
                    }
                    return true;
                }
            }
            return false;
        }

        public override int GetHashCode()
        {
            // Calls ToString on both ends, so Source and Destination must be set, as IsValid
            // leaves them.
            int result = $"{Source.ToString()}|{Destination.ToString()}|{Type.ToString()}".GetHashCode();
            
            foreach (var waypoint in Waypoints)
            {
                // Order-dependent, so reordered or repeated waypoints give another hash.
                result = unchecked(result * 31 + waypoint.GetHashCode());
            }
            
            return result;
        }
    }
}
