// Stand-in for the Matomo analytics server: takes tracking requests (matomo.php / piwik.php, GET or
// POST, single or bulk JSON) and writes each hit as one line to a file.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;

using Newtonsoft.Json.Linq;

namespace Stubs.Server
{
    /// <summary>
    /// A hit counts when it names a numeric idsite and carries rec=1, as Matomo records it; the
    /// line written is the hit's parameters as a query string.
    /// </summary>
    public class MatomoEndpoint
    {
        private readonly object _fileLock = new object();
        private readonly string _hitsFile;

        public MatomoEndpoint(string hitsFile)
        {
            _hitsFile = hitsFile;
        }

        public StubResponse Handle(HttpListenerRequest request)
        {
            var query = request.Url.Query.TrimStart('?');
            string body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd().Trim();
            }

            if (body.StartsWith("{"))
            {
                var requests = JObject.Parse(body)["requests"]?.Values<string>().ToList();
                if (requests == null)
                {
                    return StubResponse.Error(400, "A bulk request needs \"requests\"");
                }
                var tracked = Record(requests.Select(r => HttpUtility.ParseQueryString(r.TrimStart('?'))));
                return StubResponse.Json(200, new JObject
                {
                    ["status"] = "success",
                    ["tracked"] = tracked,
                    ["invalid"] = requests.Count - tracked
                });
            }

            var hit = HttpUtility.ParseQueryString(query);
            hit.Add(HttpUtility.ParseQueryString(body));
            return Record(new[] { hit }) == 1 ? new StubResponse(204) : StubResponse.Error(400, "A hit needs idsite and rec=1");
        }

        private int Record(IEnumerable<NameValueCollection> hits)
        {
            var lines = hits.Where(h => int.TryParse(h["idsite"], out _) && h["rec"] == "1")
                .Select(h => string.Join("&", h.AllKeys.Where(k => k != null).Select(k => $"{Uri.EscapeDataString(k)}={Uri.EscapeDataString(h[k])}")))
                .ToList();
            lock (_fileLock)
            {
                File.AppendAllLines(_hitsFile, lines);
            }
            return lines.Count;
        }
    }
}
