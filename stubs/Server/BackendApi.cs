// Stand-in for the app's backend HTTP API: walks, stations, translations, update checks, brandings,
// deferred links, e-mail and media files, computed from the shipped data.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Text;
using System.Threading;
using System.Web;

using Newtonsoft.Json.Linq;

namespace Stubs.Server
{
    /// <summary>
    /// Walks and stations of an author with an active branding belong to that branding: asked for
    /// under another X-Branding (or none) they answer 409 with {"branding": id}. Lists show the
    /// walks of the requested branding, plus the walks of unbranded authors when the branding's
    /// walks are public (always without a branding).
    /// </summary>
    public class BackendApi
    {
        private const int DefaultPageSize = 20;
        private static readonly TimeZoneInfo Berlin = TimeZoneInfo.FindSystemTimeZoneById("Europe/Berlin");

        private readonly StubData _data;
        private readonly string _mailFolder;
        private int _mailCount;

        public BackendApi(StubData data, string mailFolder)
        {
            _data = data;
            _mailFolder = mailFolder;
        }

        public StubResponse Handle(HttpListenerRequest request, string[] path)
        {
            var query = HttpUtility.ParseQueryString(request.Url.Query);
            if (path[0] == "email")
            {
                return request.HttpMethod == "POST" ? Email(request, path) : StubResponse.Error(405, "POST only");
            }
            if (request.HttpMethod != "GET")
            {
                return StubResponse.Error(405, "GET only");
            }

            int? id = path.Length > 1 && int.TryParse(path[1], out var parsed) ? parsed : (int?)null;
            if (!int.TryParse(request.Headers["X-Branding"] ?? "0", out var branding))
            {
                return StubResponse.Error(400, "X-Branding must be a number");
            }
            var languages = Languages(query["lang"], request.Headers["Accept-Language"]);

            switch (path[0])
            {
                case "walks" when path.Length == 1:
                    return ListWalks(request, query, branding);
                case "walks" when id != null && path.Length == 2:
                    return Walk(id.Value, query, branding, languages, request.Headers["X-Translation-Strict"] == "1");
                case "walks" when id != null && path.Length == 3 && path[2] == "update":
                    return WalkUpdate(id.Value, query);
                case "walks" when id != null && path.Length == 4 && path[2] == "stations":
                    return WalkPart(id.Value, path[3], (walk, language) => _data.WalkStationsJson(walk, language));
                case "walks" when id != null && path.Length == 4 && path[2] == "translations":
                    return WalkPart(id.Value, path[3], (walk, language) => _data.WalkTranslationJson(walk, language));
                case "stations" when id != null && path.Length == 2:
                    return Station(id.Value, branding, languages);
                case "stations" when id != null && path.Length == 3 && path[2] == "walks":
                    return StationWalks(id.Value, branding, languages);
                case "brandings" when path.Length == 1:
                    return StubResponse.Json(200, new JArray(_data.Brandings.Where(b => (bool)b["active"]).Select(_data.BrandingJson)));
                case "brandings" when id != null && path.Length == 2:
                    return BrandingOrConflict(id.Value) ?? StubResponse.Json(200, _data.BrandingJson(_data.FindBranding(id.Value)));
                case "brandings" when id != null && path.Length == 3 && path[2] == "update":
                    return BrandingOrConflict(id.Value) ?? UpdateAnswer(_data.FindBranding(id.Value), query);
                case "deferred" when path.Length > 1:
                    return Deferred(request.RawUrl.Substring(request.RawUrl.IndexOf("/deferred/", StringComparison.Ordinal) + "/deferred/".Length));
                case "media" when path.Length == 2:
                    return Media(path[1]);
            }
            return StubResponse.Error(404, "No such resource");
        }

        private StubResponse ListWalks(HttpListenerRequest request, NameValueCollection query, int branding)
        {
            var brandingData = _data.FindBranding(branding);
            var publicWalksShown = branding <= 0 || brandingData == null || (bool)brandingData["walksArePublic"];
            var walks = _data.Walks.Where(w => _data.HasActiveBranding((int)w["author"])
                ? (int)w["author"] == branding
                : publicWalksShown);

            try
            {
                if (query["uids"] != null)
                {
                    var uids = Numbers(query["uids"]);
                    walks = walks.Where(w => uids.Contains((int)w["id"]));
                }
                if (query["categories"] != null)
                {
                    var categories = Numbers(query["categories"]);
                    walks = walks.Where(w => categories.Contains((int)w["category"]));
                }
                var locales = query["locale"]?.Split(',', StringSplitOptions.RemoveEmptyEntries);
                if (locales != null)
                {
                    walks = walks.Where(w => locales.Any(l => StubData.HasLanguage(w, l)));
                }
                if (!string.IsNullOrWhiteSpace(query["term"]))
                {
                    var term = query["term"].Trim();
                    walks = walks.Where(w => ((string)w["slug"]).Contains(term, StringComparison.OrdinalIgnoreCase) ||
                        w["translations"].Children<JProperty>().Any(t =>
                            ((string)t.Value["title"]).Contains(term, StringComparison.OrdinalIgnoreCase) ||
                            ((string)t.Value["description"]).Contains(term, StringComparison.OrdinalIgnoreCase)));
                }
                if (query["latlng"] != null && query["distance"] != null)
                {
                    var origin = DirectionsApi.ParsePoint(query["latlng"]) ?? throw new FormatException("latlng must be lat,lng");
                    var radiusMeters = double.Parse(query["distance"], CultureInfo.InvariantCulture) * 1000;
                    walks = walks.Where(w => w["location"]["lat"] != null &&
                        DirectionsApi.Distance(origin, DirectionsApi.ParsePoint($"{w["location"]["lat"]},{w["location"]["lng"]}").Value) <= radiusMeters);
                }

                var wanted = locales?.ToList() ?? Languages(null, request.Headers["Accept-Language"]);
                var items = walks.Select(w => _data.WalkJson(w, StubData.Language(w, wanted), false)).ToList();
                items = Sort(items, query["sorting"]);

                var limit = query["limit"] != null ? int.Parse(query["limit"], CultureInfo.InvariantCulture) : DefaultPageSize;
                var page = query["page"] != null ? int.Parse(query["page"], CultureInfo.InvariantCulture) : 1;
                if (limit < 1 || page < 1)
                {
                    throw new FormatException("limit and page start at 1");
                }

                var answer = StubResponse.Json(200, new JArray(items.Skip((page - 1) * limit).Take(limit)));
                answer.Headers["X-Total-Count"] = items.Count.ToString(CultureInfo.InvariantCulture);
                var links = new List<string>();
                if (page * limit < items.Count)
                {
                    links.Add($"<{PageUrl(query, page + 1)}>; rel=\"next\"");
                }
                if (page > 1)
                {
                    links.Add($"<{PageUrl(query, page - 1)}>; rel=\"prev\"");
                }
                if (links.Count > 0)
                {
                    answer.Headers["Link"] = string.Join(", ", links);
                }
                return answer;
            }
            catch (FormatException ex)
            {
                return StubResponse.Error(400, ex.Message);
            }
        }

        /// <summary>
        /// Sorting is "field:asc" or "field:desc" over id, title or updatedAt; the default is by id.
        /// </summary>
        private static List<JObject> Sort(List<JObject> items, string sorting)
        {
            var parts = (sorting ?? "id:asc").Split(':');
            Func<JObject, IComparable> key = parts[0] switch
            {
                "id" => w => (int)w["id"],
                "title" => w => (string)w["translation"]["title"],
                "updatedAt" => w => (DateTime)w["updatedAt"],
                _ => throw new FormatException($"cannot sort by {parts[0]}")
            };
            var descending = parts.Length > 1 && parts[1] == "desc";
            return (descending ? items.OrderByDescending(key) : items.OrderBy(key)).ToList();
        }

        /// <summary>
        /// Values are escaped, commas too: the client splits the Link header on commas.
        /// </summary>
        private string PageUrl(NameValueCollection query, int page)
        {
            var pairs = query.AllKeys.Where(k => k != "page")
                .Select(k => $"{Uri.EscapeDataString(k)}={Uri.EscapeDataString(query[k])}")
                .Append($"page={page}");
            return $"{_data.BaseUrl}walks?{string.Join("&", pairs)}";
        }

        private StubResponse Walk(int id, NameValueCollection query, int branding, List<string> languages, bool strict)
        {
            var walk = _data.FindWalk(id);
            if (walk == null)
            {
                return StubResponse.Error(404, "Walk not found");
            }
            var conflict = Conflict((int)walk["author"], branding);
            if (conflict != null)
            {
                return conflict;
            }
            if (strict && !StubData.HasLanguage(walk, query["lang"]))
            {
                return StubResponse.Error(404, "Walk not available in this language");
            }
            var include = (query["include"] ?? "").Split(',');
            return StubResponse.Json(200, _data.WalkJson(walk, StubData.Language(walk, languages), include.Contains("stations")));
        }

        private StubResponse WalkPart(int id, string language, Func<JObject, string, JToken> part)
        {
            var walk = _data.FindWalk(id);
            if (walk == null || !StubData.HasLanguage(walk, language))
            {
                return StubResponse.Error(404, "Walk or language not found");
            }
            return StubResponse.Json(200, part(walk, language));
        }

        /// <summary>
        /// 404 when the walk or its language is gone, as the client expects.
        /// </summary>
        private StubResponse WalkUpdate(int id, NameValueCollection query)
        {
            var walk = _data.FindWalk(id);
            if (walk == null || !StubData.HasLanguage(walk, query["lang"]))
            {
                return StubResponse.Error(404, "Walk or language not found");
            }
            return UpdateAnswer(walk, query);
        }

        /// <summary>
        /// lastFetchedAt is the client's Europe/Berlin wall time, e.g. 2020-03-05T14:07:09.
        /// </summary>
        private static StubResponse UpdateAnswer(JObject item, NameValueCollection query)
        {
            if (!DateTime.TryParseExact(query["lastFetchedAt"], "s", CultureInfo.InvariantCulture, DateTimeStyles.None, out var fetched))
            {
                return StubResponse.Error(400, "lastFetchedAt must be yyyy-MM-ddTHH:mm:ss");
            }
            var updatedAt = ((DateTime)item["updatedAt"]).ToUniversalTime();
            return StubResponse.Json(200, new JObject
            {
                ["isUpdateRequired"] = updatedAt > TimeZoneInfo.ConvertTimeToUtc(fetched, Berlin),
                ["lastUpdatedAt"] = updatedAt
            });
        }

        private StubResponse Station(int id, int branding, List<string> languages)
        {
            var station = _data.FindStation(id);
            if (station == null)
            {
                return StubResponse.Error(404, "Station not found");
            }
            return Conflict((int)station["author"], branding) ??
                StubResponse.Json(200, _data.StationJson(station, StubData.Language(station, languages)));
        }

        /// <summary>
        /// The walks through a station that the branding may show; when there are some but all
        /// belong to another branding, that branding's conflict.
        /// </summary>
        private StubResponse StationWalks(int id, int branding, List<string> languages)
        {
            if (_data.FindStation(id) == null)
            {
                return StubResponse.Error(404, "Station not found");
            }
            var walks = _data.Walks.Where(w => w["stations"].Values<int>().Contains(id)).ToList();
            var allowed = walks.Where(w => Conflict((int)w["author"], branding) == null).ToList();
            if (allowed.Count == 0 && walks.Count > 0)
            {
                return Conflict((int)walks[0]["author"], branding);
            }
            return StubResponse.Json(200, new JArray(allowed.Select(w => _data.WalkJson(w, StubData.Language(w, languages), false))));
        }

        private StubResponse Conflict(int author, int branding)
        {
            if (!_data.HasActiveBranding(author) || author == branding)
            {
                return null;
            }
            return StubResponse.Json(409, new JObject
            {
                ["message"] = "The requested resource is located in another branding",
                ["branding"] = author
            });
        }

        /// <summary>
        /// 404 for an unknown branding, 409 for one that is switched off, null when it is active.
        /// </summary>
        private StubResponse BrandingOrConflict(int id)
        {
            var branding = _data.FindBranding(id);
            if (branding == null)
            {
                return StubResponse.Error(404, "Branding not found");
            }
            return (bool)branding["active"] ? null : StubResponse.Error(409, "Branding not active");
        }

        private StubResponse Deferred(string referrer)
        {
            var link = _data.FindDeferred(Uri.UnescapeDataString(referrer));
            if (link == null)
            {
                return StubResponse.Error(404, "No deferred link for this referrer");
            }
            if ((DateTime)link["expiresAt"] < DateTime.UtcNow)
            {
                return StubResponse.Error(410, "The deferred link has expired");
            }
            return StubResponse.Json(200, new JObject { ["meta"] = link["meta"], ["expiresAt"] = link["expiresAt"] });
        }

        private StubResponse Media(string file)
        {
            var path = Path.Combine(_data.MediaFolder, file);
            if (file != Path.GetFileName(file) || !File.Exists(path))
            {
                return StubResponse.Error(404, "No such file");
            }
            var type = Path.GetExtension(file) switch
            {
                ".png" => "image/png",
                ".jpg" => "image/jpeg",
                ".mp3" => "audio/mpeg",
                _ => "application/octet-stream"
            };
            return new StubResponse(200, File.ReadAllBytes(path), type);
        }

        /// <summary>
        /// email/feedback/{walk}/{locale}, email/report/{walk} and email/support take a form with a
        /// required message and an optional sender address; each mail becomes a file.
        /// </summary>
        private StubResponse Email(HttpListenerRequest request, string[] path)
        {
            var kind = path.Length > 1 ? path[1] : null;
            var shapeFits = kind == "support" && path.Length == 2 || kind == "report" && path.Length == 3 || kind == "feedback" && path.Length == 4;
            if (!shapeFits)
            {
                return StubResponse.Error(404, "No such resource");
            }

            JObject walk = null;
            if (kind != "support" && (!int.TryParse(path[2], out var walkId) || (walk = _data.FindWalk(walkId)) == null))
            {
                return StubResponse.Error(404, "Walk not found");
            }

            string body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            var form = HttpUtility.ParseQueryString(body);
            var message = form["message"];
            var sender = form["email"];
            if (string.IsNullOrWhiteSpace(message))
            {
                return StubResponse.Error(400, "message is required");
            }
            if (!string.IsNullOrEmpty(sender) && !MailAddress.TryCreate(sender, out _))
            {
                return StubResponse.Error(400, "email is not an address");
            }

            var to = kind == "report" ? _data.Profile((int)walk["author"])["name"].ToString() : "DradeNex";
            var text = new StringBuilder()
                .AppendLine($"Type: {kind}")
                .AppendLine($"To: {to}")
                .AppendLine($"From: {sender}")
                .AppendLine($"Walk: {walk?["id"]}")
                .AppendLine($"Locale: {(kind == "feedback" ? path[3] : "")}")
                .AppendLine($"Date: {DateTime.UtcNow:s}Z")
                .AppendLine()
                .AppendLine(message)
                .ToString();

            Directory.CreateDirectory(_mailFolder);
            var number = Interlocked.Increment(ref _mailCount);
            File.WriteAllText(Path.Combine(_mailFolder, $"{number:D4}-{kind}.txt"), text);
            return StubResponse.Json(200, true);
        }

        private static HashSet<int> Numbers(string list)
        {
            return list.Split(',', StringSplitOptions.RemoveEmptyEntries)
                .Select(n => int.Parse(n, CultureInfo.InvariantCulture)).ToHashSet();
        }

        /// <summary>
        /// The asked language first, then the Accept-Language tags in their order, e.g.
        /// "de-DE,en;q=0.8" gives de, en.
        /// </summary>
        private static List<string> Languages(string asked, string acceptLanguage)
        {
            var languages = new List<string>();
            if (!string.IsNullOrEmpty(asked))
            {
                languages.Add(asked);
            }
            foreach (var tag in (acceptLanguage ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                languages.Add(tag.Split(';')[0].Split('-')[0].Trim().ToLowerInvariant());
            }
            return languages;
        }
    }
}
