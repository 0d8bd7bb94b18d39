using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

using Acr.Settings;

using FenbeFen.Plugin.Notifications;
using FenbeFen.Plugin.Notifications.Enums;

using DranoRio.Framework.Api.Interfaces;
using DranoRio.Utils.Exceptions.HttpRequest;
using DranoRio.Utils.Exceptions.Network;
using DranoRio.Utils.Extensions;

using MonkeyCache.FileStore;
using MvvmCross.Logging;
using Newtonsoft.Json.Linq;

using Xamarin.Essentials;

namespace DranoRio.Services.Implementations.Remote
{
    /// <summary>
    /// HTTP base of the backend services: relative request paths go to the backend base URL,
    /// fetched answers are cached per request, and every outcome comes back as an
    /// HttpActionResult, so callers read the status instead of catching.
    /// </summary>
    public abstract class BaseService
    {
        /// <summary>
        /// Setting that holds the backend base URL; without it the product's address is used.
        /// </summary>
        public const string BASE_URL_KEY = "__baseUrl";
        public const string DEFAULT_BASE_URL = "https://www.tourguide.example/";

        private static readonly TimeSpan DefaultCacheDuration = TimeSpan.FromMinutes(15);
        private static readonly HttpClient Client = new HttpClient();

        protected INotificationService NotificationService { get; }

        protected IMvxLog LogService { get; }

        protected virtual bool SuppressNotifications => false;

        protected BaseService(INotificationService notificationService, IMvxLog logService)
        {
            NotificationService = notificationService;
            LogService = logService;
        }

        /// <summary>
        /// Serves a cached answer while it is fresh, otherwise asks the server and caches a
        /// successful answer for cacheDuration (null takes the default, zero caches nothing).
        /// </summary>
        protected async Task<HttpActionResult<T>> FetchAsync<T>(HttpRequestMessage request, Func<JToken, HttpResponseHeaders, T> parse,
            TimeSpan? cacheDuration = null, CancellationToken cancelToken = default)
        {
            request.RequestUri = ResolveUri(request.RequestUri);

            var cacheKey = GenerateCacheKey(request);
            var duration = cacheDuration ?? DefaultCacheDuration;

            if (duration > TimeSpan.Zero && Barrel.Current.Exists(cacheKey) && !Barrel.Current.IsExpired(cacheKey))
            {
                var entry = JObject.Parse(Barrel.Current.Get<string>(cacheKey));
                using (var cached = new HttpResponseMessage())
                {
                    foreach (var header in (JObject)entry["headers"])
                    {
                        cached.Headers.TryAddWithoutValidation(header.Key, header.Value.ToObject<string[]>());
                    }

                    return new HttpActionResult<T>(HttpStatusCode.OK, parse(ParseBody(entry.Value<string>("body")), cached.Headers));
                }
            }

            return await ExecuteAsync(request, parse, cancelToken, (body, headers) =>
            {
                if (duration > TimeSpan.Zero)
                {
                    var entry = new JObject
                    {
                        ["body"] = body,
                        ["headers"] = JObject.FromObject(headers.ToDictionary(h => h.Key, h => h.Value.ToArray()))
                    };
                    Barrel.Current.Add(cacheKey, entry.ToString(), duration);
                }
            });
        }

        /// <summary>
        /// Sends without caching. The form endpoints answer with no body worth reading, so a bool
        /// result stands for the 2xx status itself.
        /// </summary>
        protected async Task<HttpActionResult<T>> SendAsync<T>(HttpRequestMessage request)
        {
            request.RequestUri = ResolveUri(request.RequestUri);

            return await ExecuteAsync(request,
                (body, headers) => typeof(T) == typeof(bool) ? (T)(object)true : body.ToObject<T>(),
                CancellationToken.None, null);
        }

        protected virtual string GenerateCacheKey(HttpRequestMessage request)
        {
            return $"{request.Method}:{request.RequestUri}";
        }

        /// <summary>
        /// Keys and values are escaped, commas included, so a value list such as "1,2" cannot
        /// break the comma-separated Link header the server echoes it in. Null values are left out.
        /// </summary>
        protected string EncodeDictionaryToQuery(Dictionary<string, object> query)
        {
            return string.Join("&", query
                .Where(pair => pair.Value != null)
                .Select(pair => $"{Uri.EscapeDataString(pair.Key)}={Uri.EscapeDataString(Convert.ToString(pair.Value, CultureInfo.InvariantCulture))}"));
        }

        private async Task<HttpActionResult<T>> ExecuteAsync<T>(HttpRequestMessage request, Func<JToken, HttpResponseHeaders, T> parse,
            CancellationToken cancelToken, Action<string, HttpResponseHeaders> onSuccess)
        {
            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                throw new NetworkException();
            }

            HttpResponseMessage response;
            try
            {
                response = await Client.SendAsync(request, cancelToken);
            }
            catch (HttpRequestException ex)
            {
                // No answer at all, e.g. the server is unreachable.
                return Fail<T>(request, HttpStatusCode.ServiceUnavailable, null, ex);
            }

            using (response)
            {
                var body = response.Content == null ? string.Empty : await response.Content.ReadAsStringAsync();

                if (!response.IsSuccessStatusCode)
                {
                    return Fail<T>(request, response.StatusCode, body, null);
                }

                var result = parse(ParseBody(body), response.Headers);
                onSuccess?.Invoke(body, response.Headers);

                return new HttpActionResult<T>(response.StatusCode, result);
            }
        }

        /// <summary>
        /// Only server-side failures are shown to the user: a 4xx is an answer about the request
        /// that the calling service interprets itself, e.g. a 409 branding conflict or a 404.
        /// </summary>
        private HttpActionResult<T> Fail<T>(HttpRequestMessage request, HttpStatusCode statusCode, string body, Exception cause)
        {
            var exception = new HttpResponseException(statusCode, body);
            LogService.ErrorException($"{request.Method} {request.RequestUri} failed with {(int)statusCode}", cause ?? exception);

            if (!SuppressNotifications && (int)statusCode >= 500)
            {
                NotificationService.Show("RequestFailedTitle".Localize(string.Empty, nameof(BaseService)),
                    "RequestFailedBody".Localize(string.Empty, nameof(BaseService)), Styles.Error, Service.SERVER);
            }

            return new HttpActionResult<T>(statusCode, default, exception);
        }

        private static JToken ParseBody(string body)
        {
            return string.IsNullOrWhiteSpace(body) ? JValue.CreateNull() : JToken.Parse(body);
        }

        private static Uri ResolveUri(Uri uri)
        {
            if (uri.IsAbsoluteUri)
            {
                return uri;
            }

            var baseUrl = CrossSettings.Current.Get<string>(BASE_URL_KEY, DEFAULT_BASE_URL);
            return new Uri(new Uri(baseUrl.TrimEnd('/') + "/"), uri);
        }
    }
}
