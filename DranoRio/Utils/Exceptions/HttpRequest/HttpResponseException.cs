using System.Net;
using System.Net.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DranoRio.Utils.Exceptions.HttpRequest
{
    /// <summary>
    /// A response outside 2xx, with its body kept so callers can read values the server named in
    /// it.
    /// </summary>
    public class HttpResponseException : HttpRequestException
    {
        private readonly string _responseBody;

        public HttpResponseException(HttpStatusCode statusCode, string responseBody)
            : base($"The server answered {(int)statusCode}", null, statusCode)
        {
            _responseBody = responseBody;
        }

        /// <summary>
        /// The top-level value under key as a string; null when the body is no JSON object or has
        /// no such key.
        /// </summary>
        public string FindResponseValue(string key)
        {
            try
            {
                return (JToken.Parse(_responseBody) as JObject)?[key]?.ToString();
            }
            catch (JsonException)
            {
                return null;
            }
        }
    }
}
