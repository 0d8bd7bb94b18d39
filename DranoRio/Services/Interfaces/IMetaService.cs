/*
 * Builds URIs from queries and throttles values with expiring timeouts. It also extracts meta
 * strings into a raw string-to-int map, and from that map into a MetaResult.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using DranoRio.Framework.Navigation.Results;

namespace DranoRio.Services.Interfaces {

    public interface IMetaService {
        string BuildUriFromQuery(string query);

        void AddTimeout(string value, System.TimeSpan expire);
        bool IsTimedOut(string value);

        Dictionary<string, int> ExtractRaw(string meta);
        Task<MetaResult> Extract(string meta);
        Task<MetaResult> Extract(Dictionary<string, int> raw);
    }
}
