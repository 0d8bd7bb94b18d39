using System.Net;
using DranoRio.Utils.Exceptions.HttpRequest;

namespace DranoRio.Framework.Api.Interfaces
{
    /// <summary>
    /// Outcome of one request. It is returned for failed requests too, so callers read Result
    /// without a null check; Exception carries the error body of a failed one.
    /// </summary>
    public class HttpActionResult<T>
    {
        public HttpActionResult(HttpStatusCode statusCode, T result = default, HttpResponseException exception = null)
        {
            StatusCode = statusCode;
            Result = result;
            Exception = exception;
        }
        public HttpStatusCode StatusCode { get; }
        public T Result { get; }
        public HttpResponseException Exception { get; }
        public bool IsSuccess => (int)StatusCode >= 200 && (int)StatusCode <= 299;
    }
}
