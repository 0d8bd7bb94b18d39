using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace FenbeFen.Plugin.Matomo
{
    /// <summary>
    /// Builds hits of Matomo's HTTP tracking API, queues them and sends them to
    /// {url}/matomo.php on Dispatch. Subclasses give the platform's user agent.
    /// </summary>
    public abstract class BaseTracker : IMatomo
    {
        private static readonly HttpClient Client = new HttpClient();

        private readonly object _lock = new object();
        private readonly SortedDictionary<int, string> _dimensions = new SortedDictionary<int, string>();
        private readonly List<string> _queue = new List<string>();
        private readonly Random _random = new Random();
        // One visitor id per tracker, so the hits of one run count as one visit.
        private readonly string _visitorId = Guid.NewGuid().ToString("N").Substring(0, 16);
        private string _endpoint;
        private int _siteId;

        /// <summary>The user agent sent with every hit; null sends none.</summary>
        protected abstract string UserAgent { get; }

        public void Init(string url, int siteId)
        {
            lock (_lock)
            {
                _endpoint = url.TrimEnd('/') + "/matomo.php";
                _siteId = siteId;
            }
        }

        public void UpdateDimension(int id, string value)
        {
            lock (_lock)
            {
                _dimensions[id] = value;
            }
        }

        public void ClearDimension(int id)
        {
            lock (_lock)
            {
                _dimensions.Remove(id);
            }
        }

        public void TrackPage(string name, string url)
        {
            Enqueue(("action_name", name), ("url", url));
        }

        public void TrackEvent(string category, string action, string name = null, int? value = null)
        {
            Enqueue(("e_c", category), ("e_a", action), ("e_n", name), ("e_v", value?.ToString(CultureInfo.InvariantCulture)));
        }

        public void Dispatch()
        {
            // Sent in the background: callers run on the UI thread, where network calls must not block.
            Task.Run(SendAsync);
        }

        private void Enqueue(params (string Key, string Value)[] action)
        {
            lock (_lock)
            {
                var parameters = new List<(string Key, string Value)>
                {
                    ("idsite", _siteId.ToString(CultureInfo.InvariantCulture)),
                    ("rec", "1"),
                    ("apiv", "1"),
                    ("_id", _visitorId),
                    // Hits wait in the queue, so each carries the time it was tracked.
                    ("cdt", DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString(CultureInfo.InvariantCulture)),
                    ("rand", _random.Next().ToString(CultureInfo.InvariantCulture)),
                    ("send_image", "0"),
                    ("ua", UserAgent)
                };
                parameters.AddRange(action);
                parameters.AddRange(_dimensions.Select(d => ("dimension" + d.Key, d.Value)));

                // Parameters without a value (no event name, no user agent) are left out.
                _queue.Add(string.Join("&", parameters
                    .Where(p => p.Value != null)
                    .Select(p => p.Key + "=" + Uri.EscapeDataString(p.Value))));
            }
        }

        private async Task SendAsync()
        {
            string endpoint;
            List<string> hits;

            lock (_lock)
            {
                // Before Init there is no server; the hits stay queued.
                if (_endpoint == null)
                {
                    return;
                }

                endpoint = _endpoint;
                hits = new List<string>(_queue);
                _queue.Clear();
            }

            for (int i = 0; i < hits.Count; i++)
            {
                try
                {
                    using (var response = await Client.GetAsync(endpoint + "?" + hits[i]))
                    {
                        response.EnsureSuccessStatusCode();
                    }
                }
                catch (Exception)
                {
                    // The failed hit and those after it go back to the front of the queue for the
                    // next Dispatch.
                    lock (_lock)
                    {
                        _queue.InsertRange(0, hits.Skip(i));
                    }

                    return;
                }
            }
        }
    }
}
