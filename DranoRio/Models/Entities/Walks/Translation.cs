using DranoRio.Models.Converters;
using Newtonsoft.Json;

namespace DranoRio.Models.Entities.Walks
{
    /// <summary>
    /// Walk text with its preview image and the links opened from the information and finish
    /// pages.
    /// </summary>
    [JsonConverter(typeof(WalkTranslationConverter))]
    public class Translation : Translations.Translation
    {
        public Translation(string locale) : base(locale) { }
        public string Website { get; set; }
        public string Youtube { get; set; }
        public string Facebook { get; set; }
    }
}
