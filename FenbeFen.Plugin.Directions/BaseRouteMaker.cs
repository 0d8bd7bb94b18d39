/*
 * Resolves a directions request into one or more route responses, checking a local cache before a
 * remote service. DirectionsBetween validates the request, then either splits a request with
 * intermediate waypoints into sub-requests through the subclass's RouteCalculation or fetches it
 * whole. Each result, possibly null, goes to the completion handler through RunCompletitionAction.
 * Fetch looks up a key derived from the request, calls GetRemote only with internet access, and
 * stores fresh results for 48 hours.
 */
using System;
using System.Collections.Generic;
using FenbeFen.Plugin.Directions.Request;
using MonkeyCache.FileStore;
using MvvmCross.Logging;
using Xamarin.Essentials;

namespace FenbeFen.Plugin.Directions
{
    public abstract class BaseRouteMaker : IRouteMaker
    {
        protected abstract BaseDirectionsResponse FetchFromCache(string cacheKey);
        protected abstract List<DirectionsRequest> RouteCalculation(DirectionsRequest request);
        protected abstract System.Threading.Tasks.Task<BaseDirectionsResponse> GetRemote(DirectionsRequest request, int retryCount = 0);
        protected abstract void RunCompletitionAction(Action<BaseDirectionsResponse> action, BaseDirectionsResponse direction);


        public async void DirectionsBetween(DirectionsRequest request, Action<BaseDirectionsResponse> completitionHandler, bool isCacheEnabled = true)
        {
            // IsValid must run first, as it fills Source and Destination from the waypoints, which
            // the request's hash and so the cache key depend on.
            if (!request.IsValid)
            {
                throw new ArgumentException("DirectionsRequest is not valid");
            }

            if (request.Waypoints.Count > 0)
            {
                List<DirectionsRequest> routeCalculationRequests = RouteCalculation(request);

                // Sub-requests are fetched one after another, and the handler runs once per
                // sub-request in the order RouteCalculation returned them.
                foreach (var routeCalculationRequest in routeCalculationRequests)
                {
                    RunCompletitionAction(completitionHandler,await Fetch(routeCalculationRequest, isCacheEnabled));
                }
            }
            else
            {
                RunCompletitionAction(completitionHandler, await Fetch(request, isCacheEnabled));
            }
        }

        private async System.Threading.Tasks.Task<BaseDirectionsResponse> Fetch(DirectionsRequest request, bool isCacheEnabled)
        {
            if (isCacheEnabled)
            {
                var cacheKey = $"direction|{request.ToString()}";

                try
                {
                    BaseDirectionsResponse direction = FetchFromCache(cacheKey);
                
                    // A cache miss without internet access returns null rather than throwing.
                    if (direction == null && Connectivity.NetworkAccess == NetworkAccess.Internet)
                    {
                        direction = await GetRemote(request);

                        if (direction != null)
                        {
                            Barrel.Current.Add<BaseDirectionsResponse>(cacheKey, direction, TimeSpan.FromHours(48));
                        }
                    }

                    return direction;
                }
                catch (Exception exc)
                {
                    // Any cache or remote failure is logged and falls through to return null.
                    MvvmCross.Mvx.IoCProvider.Resolve<MvvmCross.Logging.IMvxLog>().Trace(exc.StackTrace);
                }
            }
            else
            {
                if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                {
                    return await GetRemote(request);
                }
            }
            return null;
        }


        protected List<List<MapLocation>> SplitList(List<MapLocation> locations, int nSize = 9) 
        {
            List<List<MapLocation>> parts = new List<List<MapLocation>>();

            // Cuts the list into consecutive chunks of nSize, e.g. 20 points give chunks of 9, 9
            // and 2; an empty list gives no chunks.
            for (int i = 0; i < locations.Count; i += nSize)
            {
                parts.Add(locations.GetRange(i, Math.Min(nSize, locations.Count - i)));
            }

            return parts;
        }
    }
}
