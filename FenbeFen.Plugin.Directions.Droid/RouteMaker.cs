/*
 * Supplies the Android hooks of the route maker. It looks up cached results in MonkeyCache's file
 * Barrel and splits a request's locations into chained sub-requests. Each sub-request is fetched
 * through DirectionRequestTask with retries, and only its first route is handed to
 * PolylineParserTask for decoding. The finished result is delivered on the main looper.
 */
using FenbeFen.Plugin.Directions.Droid.Tasks;
using FenbeFen.Plugin.Directions.Request;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;
namespace FenbeFen.Plugin.Directions.Droid
{
    public class RouteMaker : BaseRouteMaker
    {
        protected override BaseDirectionsResponse FetchFromCache(string cacheKey)
        {
            if (MonkeyCache.FileStore.Barrel.Current.Exists(cacheKey))
            {
                // An expired entry is still returned when the device has no internet access, so
                // stale directions beat none offline; a missing entry, or an expired one while
                // online, gives null.
                if (!MonkeyCache.FileStore.Barrel.Current.IsExpired(cacheKey) || Connectivity.NetworkAccess != NetworkAccess.Internet)
                {
                    return MonkeyCache.FileStore.Barrel.Current.Get<DirectionsResponse>(cacheKey);
                }
            }

            return null;
        }

        protected override List<DirectionsRequest> RouteCalculation(DirectionsRequest request)
        {
            List<DirectionsRequest> requests = new List<DirectionsRequest>();

            var splittedWhaypoints = SplitList(request.Locations, 9);

            for (var i = 0; i < splittedWhaypoints.Count; i++)
            {
                List<MapLocation> allRequestedPositions = new List<MapLocation>(splittedWhaypoints[i]);

                if (i > 0)
                {
                    var lastPointFromPreviousList = splittedWhaypoints[i - 1];
                    // Each chunk after the first begins with the previous chunk's last location,
                    // so consecutive sub-routes share an endpoint and join without a gap.
                    allRequestedPositions.Insert(0, lastPointFromPreviousList[lastPointFromPreviousList.Count - 1]);
                }

                DirectionsRequest directionsRequest = new DirectionsRequest(allRequestedPositions, request.Type);

                // Chunks that fail the request's own validity check are dropped rather than sent.
                if (directionsRequest.IsValid)
                {
                    requests.Add(directionsRequest);
                }
            }


            return requests;
        }

        protected async override Task<BaseDirectionsResponse> GetRemote(DirectionsRequest request, int retryCount = 0)
        {
            // The count rises before each call, so a call starting at 0 runs attempts counted 1
            // through 6, which is six tries before giving up with null.
            retryCount += 1;

            var result = await new DirectionRequestTask(request).ExecuteAsync();
            if (result == null)
            {
                if (retryCount <= 5)
                {
                    return await GetRemote(request, retryCount);
                }
                return null;
            }

            // A reply with no routes returns null without retrying.
            if (result.routes.Count == 0)
            {
                return null;
            }
            return await new PolylineParserTask().ExecuteAsync(result.routes[0]);
        }



        protected override void RunCompletitionAction(Action<BaseDirectionsResponse> action, BaseDirectionsResponse direction)
        {
            using (var h = new Android.OS.Handler(Android.OS.Looper.MainLooper))
            {
                h.Post(() => { action.Invoke(direction); });
            }
        }
    }
}
