/*
 * Holds an author's identity: a fixed Uid, a settable name and a branding flag that starts false.
 * ProfileConverter handles its JSON under "author".
 */
using Newtonsoft.Json;

namespace DranoRio.Models.Entities.Account {
    [JsonConverter(typeof(Converters.ProfileConverter))]
    public class Profile {
        public Profile(int uid, string name) {
            Uid = uid;
            Name = name;

            HasActiveBranding = false;
        }

        public int Uid { get; }

        public string Name { get; set; }

        public bool HasActiveBranding { get; set; }
    }
}
