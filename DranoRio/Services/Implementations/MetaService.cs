/*
 * Builds and parses deep links into preview results. ExtractRaw accepts the custom scheme with any
 * host and path, or the https scheme only with the fixed host and path. It reads integer query
 * parameters into a dictionary, and Extract(raw) picks a preview builder from which keys are
 * present. An in-memory expiry map blocks rejected links: one day for a wrong scheme or host, 15
 * seconds for an ArgumentException.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DranoRio.Enumeration.Enums;
using DranoRio.Framework.Navigation.Parameters;
using DranoRio.Framework.Navigation.Results;
using DranoRio.Services.Interfaces;

namespace DranoRio.Services.Implementations
{
    public class MetaService : IMetaService
    {
        private const string CustomScheme = "dradenex";
        private const string Scheme = "https";
        private const string Host = "www.tourguide.example";
        private const string AbsolutePath = "/app/open";

        /// <summary>
        /// Values are absolute expiry times.
        /// </summary>
        private readonly Dictionary<string, DateTime> _timeout = new Dictionary<string, DateTime>();

        public MetaService(IPreviewService previewBuilderService)
        {
            PreviewBuilderService = previewBuilderService;
        }

        private IPreviewService PreviewBuilderService { get; }

        /// <summary>
        /// The query is inserted as given, so the caller must escape it; "walk=3" yields the fixed
        /// base followed by "?walk=3".
        /// </summary>
        public string BuildUriFromQuery(string query) => $"{Scheme}://{Host}{AbsolutePath}?{query}";

        public void AddTimeout(string value, TimeSpan expire)
        {
            // A repeated value replaces its expiry rather than extending it.
            if (_timeout.ContainsKey(value))
                _timeout[value] = DateTime.Now.Add(expire);
            else
                _timeout.Add(value, DateTime.Now.Add(expire));
        }

        public bool IsTimedOut(string value)
        {
            if (!_timeout.TryGetValue(value, out var expiresAt)) return false;

            // Stays timed out while the current time is at or before the stored one. Added at
            // 10:00:00 with 15 s, it blocks until 10:00:15.
            if (DateTime.Now.CompareTo(expiresAt) <= 0) return true;

            _timeout.Remove(value);
            return false;
        }

        public Dictionary<string, int> ExtractRaw(string meta)
        {
            if (!Uri.TryCreate(meta, UriKind.Absolute, out var uri))
                throw new NotSupportedException();
            if (uri == null || string.IsNullOrEmpty(uri.Scheme))
                throw new NotSupportedException();
            // A blocked link fails with InvalidOperationException before any scheme check.
            if (IsTimedOut(meta))
                throw new InvalidOperationException();
            if (uri.Scheme != CustomScheme && (uri.Scheme != Scheme || uri.Host != Host || uri.AbsolutePath != AbsolutePath))
            {
                AddTimeout(meta, TimeSpan.FromDays(1));
                throw new NotSupportedException();
            }

            var rawParameter = new Dictionary<string, int>();
            // Substring(1) drops the leading '?', which a link with no query lacks.
            var properties = (uri.Query.Length > 0 ? uri.Query.Substring(1) : uri.Query).Split('&');

            foreach (var property in properties)
            {
                var keyValuePair = property.Split('=');

                // Pieces without exactly one '=', such as "walk" or "a=b=c", are skipped.
                if (keyValuePair.Length != 2)
                    continue;

                var key = Uri.UnescapeDataString(keyValuePair[0]);

                if (!int.TryParse(Uri.UnescapeDataString(keyValuePair[1]), out var value))
                    continue;

                // "branding" is renamed, so "branding=1&profile=2" adds "profile" twice and Add
                // throws ArgumentException.
                if (key == "branding")
                    key = "profile";

                rawParameter.Add(key, value);
            }

            // Links carrying none of walk, station or profile are rejected without a timeout.
            if (!rawParameter.ContainsKey("walk") && !rawParameter.ContainsKey("station") && !rawParameter.ContainsKey("profile"))
                throw new NotSupportedException();

            return rawParameter;
        }

        public async Task<MetaResult> Extract(string meta)
        {
            try
            {
                return await Extract(ExtractRaw(meta));
            }
            catch (ArgumentException e)
            {
                // Only ArgumentException and its subclasses, from parsing or the preview builders,
                // add the 15-second block before being rethrown.
                AddTimeout(meta, TimeSpan.FromSeconds(15));
                throw e;
            }
        }

        public async Task<MetaResult> Extract(Dictionary<string, int> raw)
        {
            PreviewParameters preview;

            if (!raw.ContainsKey("walk") && !raw.ContainsKey("station") && !raw.ContainsKey("profile"))
                throw new NotSupportedException();

            // The order fixes precedence: walk with station beats walk alone, which beats profile,
            // so {walk: 2, profile: 5} builds a walk preview.
            if (raw.ContainsKey("walk") && raw.ContainsKey("station"))
            {
                preview = await PreviewBuilderService.BuildStationPreview(raw["walk"], raw["station"]);
                return new MetaResult(PreviewType.STATION, preview);
            }

            if (raw.ContainsKey("walk"))
            {
                preview = await PreviewBuilderService.BuildWalkPreview(raw["walk"], false);
                return new MetaResult(PreviewType.WALK, preview);
            }

            if (raw.ContainsKey("profile"))
            {
                preview = await PreviewBuilderService.BuildBrandingPreview(raw["profile"]);
                return new MetaResult(PreviewType.BRANDING, preview);
            }

            // Reached only when station is the sole recognised key.
            preview = await PreviewBuilderService.BuildWalkSelectorPreview(raw["station"]);
            return new MetaResult(PreviewType.WALK_SELECTOR, preview);
        }
    }
}
