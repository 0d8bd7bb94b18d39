// Stand-in for the backend, Matomo and Google Directions servers: one answer of the stub server.
using System.Collections.Generic;
using System.Text;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Stubs.Server
{
    /// <summary>
    /// Status, headers and body of one answer, written out by <see cref="StubServer"/>.
    /// </summary>
    public class StubResponse
    {
        public StubResponse(int status, byte[] body = null, string contentType = null)
        {
            Status = status;
            Body = body ?? new byte[0];
            ContentType = contentType;
        }

        public int Status { get; }

        public byte[] Body { get; }

        public string ContentType { get; }

        public Dictionary<string, string> Headers { get; } = new Dictionary<string, string>();

        public static StubResponse Json(int status, JToken body)
        {
            return new StubResponse(status, Encoding.UTF8.GetBytes(body.ToString(Formatting.None)), "application/json; charset=utf-8");
        }

        public static StubResponse Error(int status, string message)
        {
            return Json(status, new JObject { ["message"] = message });
        }
    }
}
