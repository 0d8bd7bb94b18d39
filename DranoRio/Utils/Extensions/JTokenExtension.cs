using Newtonsoft.Json.Linq;

namespace DranoRio.Utils.Extensions
{
    public static class JTokenExtension
    {
        /// <summary>
        /// True for a missing key (a null token), a JSON null and an empty string.
        /// </summary>
        public static bool IsNullOrEmpty(this JToken token)
        {
            return token == null
                || token.Type == JTokenType.Null
                || (token.Type == JTokenType.String && token.ToString() == string.Empty);
        }
    }
}
