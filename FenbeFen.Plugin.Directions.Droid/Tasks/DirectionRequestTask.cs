/*
 * Fetches directions for one request with an HTTP GET and returns the deserialized reply only when
 * its status is "OK". The URL is built lazily from a base address that settings can override, plus
 * mode, origin, destination and waypoints, and is then kept on the instance. A failed HTTP status,
 * any other reply status, or any exception ends in null; exceptions are logged through MvvmCross's
 * IMvxLog.
 */
using FenbeFen.Plugin.Directions.Droid.Model;
using FenbeFen.Plugin.Directions.Enums;
using FenbeFen.Plugin.Directions.Request;
using MvvmCross;
using MvvmCross.Logging;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace FenbeFen.Plugin.Directions.Droid.Tasks
{
    public class DirectionRequestTask
    {
        /// <summary>
        /// Setting that holds the Directions URL; without it the Google address in the code is used.
        /// </summary>
        public const string DIRECTIONS_URL_KEY = "__directionsUrl";

        /// <summary>
        /// Holds the built URL so DirectionsUrl composes it once per task; Request is set only in
        /// the constructor, so the stored URL stays in step with it.
        /// </summary>
        private string _directionsUrl;

        public DirectionsRequest Request { get; private set; }



        public DirectionRequestTask(DirectionsRequest request)
        {
            this.Request = request;
        }


        public async Task<RootObject> ExecuteAsync()
        {
            try
            {
                RootObject directionsContainer = await GetDirectionsDataAsync();

                // An "OVER_QUERY_LIMIT" reply waits two seconds and then falls through to null,
                // which pauses before any caller retry. A null container from a failed HTTP
                // response throws here, and the catch turns that into a logged null.
                if (directionsContainer.status == "OVER_QUERY_LIMIT")
                {
                    await Task.Delay(TimeSpan.FromSeconds(2));
                } 
                else
                    if (directionsContainer.status == "OK")
                {
                    return directionsContainer;
                }
            } catch (Exception ex)
            {
                Mvx.IoCProvider.Resolve<IMvxLog>().ErrorException("Unable to request directions", ex);
            }
            return null;
        }

        private string DirectionsUrl
        {
            get
            {
                if (string.IsNullOrEmpty(_directionsUrl))
                {
                    System.Text.StringBuilder strBuilder = new System.Text.StringBuilder(Acr.Settings.CrossSettings.Current.Get(DIRECTIONS_URL_KEY, "https://maps.googleapis.com/maps/api/directions/json") + "?key=YOUR_API_KEY&");

                    strBuilder.AppendFormat("mode={0}", ConvertTransportType(this.Request.Type));
                    strBuilder.AppendFormat("&origin={0}", this.Request.Source.ToString());
                    strBuilder.AppendFormat("&destination={0}", this.Request.Destination.ToString());



                    // Each waypoint is followed by a pipe, the last one included: waypoints A and
                    // B append "&waypoints=A|B|", and with no waypoints the parameter is left out.
                    for (int i = 0; i < this.Request.Waypoints.Count; i++)
                    {
                        if (i == 0)
                        {
                            strBuilder.Append("&waypoints=");
                        }

                        strBuilder.AppendFormat("{0}|", this.Request.Waypoints[i].ToString());
                    }

                    _directionsUrl = strBuilder.ToString();
                }
                return _directionsUrl;
            }
        }

        private async Task<RootObject> GetDirectionsDataAsync()
        {
            // ResponseHeadersRead lets the body stream straight into the JSON reader instead of
            // being buffered first; a non-success status returns null.
            using (var client = new HttpClient())
            using (var request = new HttpRequestMessage(HttpMethod.Get, DirectionsUrl))
            using (var response = await client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead))
            {
                if (response.IsSuccessStatusCode)
                {
                    using (var stream = await response.Content.ReadAsStreamAsync())
                    using (var textReader = new StreamReader(stream))
                    using (var jsonReader = new JsonTextReader(textReader))
                    {
                        var serializer = new JsonSerializer();
                        return serializer.Deserialize<RootObject>(jsonReader);
                    }
                }
            }

            return null;
        }


        /// <summary>
        /// DRIVING maps to "driving", TRANSIT to "transit", and every other value falls back to
        /// "walking".
        /// </summary>
        private string ConvertTransportType(TransportType type)
        {
            switch (type)
            {
                case TransportType.DRIVING:
                    return "driving";
                case TransportType.TRANSIT:
                    return "transit";
            }
            return "walking";
        }
    }
}
