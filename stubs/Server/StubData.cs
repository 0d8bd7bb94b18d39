// Stand-in for the app's backend: the data it answers from (stubs/Server/data) and the JSON shapes
// that the app's converters read.
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Newtonsoft.Json.Linq;

namespace Stubs.Server
{
    /// <summary>
    /// Loads profiles, brandings, walks, stations and deferred links, with "{base}" in the files
    /// replaced by the server's base URL, and shapes them as the API answers them.
    /// </summary>
    public class StubData
    {
        private readonly JArray _profiles;
        private readonly JArray _brandings;
        private readonly JArray _walks;
        private readonly JArray _stations;
        private readonly JArray _deferred;

        public StubData(string folder, string baseUrl)
        {
            BaseUrl = baseUrl;
            MediaFolder = Path.Combine(folder, "media");
            _profiles = Load(folder, "profiles.json", baseUrl);
            _brandings = Load(folder, "brandings.json", baseUrl);
            _walks = Load(folder, "walks.json", baseUrl);
            _stations = Load(folder, "stations.json", baseUrl);
            _deferred = Load(folder, "deferred.json", baseUrl);
        }

        public string BaseUrl { get; }

        public string MediaFolder { get; }

        public IEnumerable<JObject> Walks => _walks.Cast<JObject>();

        public IEnumerable<JObject> Brandings => _brandings.Cast<JObject>();

        public JObject FindWalk(int id) => Walks.FirstOrDefault(w => (int)w["id"] == id);

        public JObject FindStation(int id) => _stations.Cast<JObject>().FirstOrDefault(s => (int)s["id"] == id);

        public JObject FindBranding(int profileId) => Brandings.FirstOrDefault(b => (int)b["profile"] == profileId);

        public JObject FindDeferred(string referrer) => _deferred.Cast<JObject>().FirstOrDefault(d => (string)d["referrer"] == referrer);

        /// <summary>
        /// A profile has an active branding when a branding of it exists and is switched on.
        /// </summary>
        public bool HasActiveBranding(int profileId)
        {
            var branding = FindBranding(profileId);
            return branding != null && (bool)branding["active"];
        }

        public JObject Profile(int id)
        {
            var profile = _profiles.Cast<JObject>().First(p => (int)p["id"] == id);
            return new JObject
            {
                ["id"] = id,
                ["name"] = profile["name"],
                ["hasActiveBranding"] = HasActiveBranding(id)
            };
        }

        public static bool HasLanguage(JObject item, string language) => language != null && item["translations"][language] != null;

        /// <summary>
        /// The first wanted language the item has, else its first translation.
        /// </summary>
        public static string Language(JObject item, IEnumerable<string> wanted)
        {
            var translations = (JObject)item["translations"];
            return wanted.FirstOrDefault(l => translations[l] != null) ?? translations.Properties().First().Name;
        }

        public static IEnumerable<string> Languages(JObject item) => ((JObject)item["translations"]).Properties().Select(p => p.Name);

        public JObject BrandingJson(JObject branding)
        {
            return new JObject
            {
                ["author"] = Profile((int)branding["profile"]),
                ["isDefault"] = false,
                ["legalNotice"] = branding["legalNotice"],
                ["colors"] = branding["colors"],
                ["walksArePublic"] = branding["walksArePublic"],
                ["logo"] = branding["logo"],
                ["titleImage"] = branding["titleImage"]
            };
        }

        /// <summary>
        /// The walk in one language, with all its translations; stations only when asked for.
        /// "category" and "updatedAt" come along for lists, the app reads neither.
        /// </summary>
        public JObject WalkJson(JObject walk, string language, bool includeStations)
        {
            var stationIds = walk["stations"].Values<int>().ToList();
            var json = new JObject
            {
                ["id"] = walk["id"],
                ["slug"] = walk["slug"],
                ["category"] = walk["category"],
                ["updatedAt"] = walk["updatedAt"],
                ["author"] = Profile((int)walk["author"]),
                ["translation"] = WalkTranslationJson(walk, language),
                ["translations"] = new JArray(Languages(walk).Select(l => WalkTranslationJson(walk, l))),
                ["navigation"] = new JObject
                {
                    ["location"] = LocationJson((JObject)walk["location"]),
                    ["settings"] = walk["settings"],
                    ["stationCount"] = stationIds.Count
                }
            };
            if (includeStations)
            {
                json["stations"] = WalkStationsJson(walk, language);
            }
            return json;
        }

        public JObject WalkTranslationJson(JObject walk, string language)
        {
            var translation = walk["translations"][language];
            return new JObject
            {
                ["language"] = language,
                ["title"] = translation["title"],
                ["description"] = translation["description"],
                ["preview"] = translation["preview"],
                ["website"] = translation["website"],
                ["youtube"] = translation["youtube"],
                ["facebook"] = translation["facebook"]
            };
        }

        /// <summary>
        /// Each station in the walk's language, or in its own first language when it lacks that one.
        /// </summary>
        public JArray WalkStationsJson(JObject walk, string language)
        {
            return new JArray(walk["stations"].Values<int>().Select(FindStation)
                .Select(s => StationJson(s, Language(s, new[] { language }))));
        }

        public JObject StationJson(JObject station, string language)
        {
            var translation = station["translations"][language];
            var media = station["media"];
            var captions = translation["captions"]?.Values<string>().ToList() ?? new List<string>();
            var images = media["images"].Select((image, i) => new JObject
            {
                ["url"] = image["url"],
                ["title"] = i < captions.Count ? captions[i] : "",
                ["description"] = "",
                ["copyright"] = image["copyright"] ?? ""
            });

            return new JObject
            {
                ["id"] = station["id"],
                ["navigation"] = new JObject
                {
                    ["settings"] = new JObject
                    {
                        ["isNavigationEnabled"] = station["isNavigationEnabled"],
                        ["radius"] = station["radius"]
                    },
                    ["location"] = LocationJson((JObject)station["location"])
                },
                ["translation"] = new JObject
                {
                    ["language"] = language,
                    ["title"] = translation["title"],
                    ["description"] = translation["description"],
                    ["media"] = new JObject
                    {
                        ["images"] = new JArray(images),
                        ["videos"] = media["videos"] ?? new JArray(),
                        ["audio"] = media["audio"]
                    }
                },
                ["author"] = Profile((int)station["author"])
            };
        }

        private static JObject LocationJson(JObject location)
        {
            var json = new JObject
            {
                ["street"] = location["street"],
                ["plz"] = location["plz"],
                ["city"] = location["city"],
                ["country"] = location["country"]
            };
            if (location["lat"] != null)
            {
                json["coordinate"] = new JObject { ["lat"] = location["lat"], ["lng"] = location["lng"] };
            }
            return json;
        }

        private static JArray Load(string folder, string file, string baseUrl)
        {
            return JArray.Parse(File.ReadAllText(Path.Combine(folder, file)).Replace("{base}", baseUrl));
        }
    }
}
