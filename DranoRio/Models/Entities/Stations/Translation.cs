using DranoRio.Models.Converters;
using DranoRio.Models.Entities.System;
using Newtonsoft.Json;

namespace DranoRio.Models.Entities.Stations
{
    /// <summary>
    /// Station text plus its media.
    /// </summary>
    [JsonConverter(typeof(StationTranslationConverter))]
    public class Translation : Translations.Translation
    {
        public Translation(string locale) : base(locale) { }
        public Media Media { get; set; }
        /// <summary>
        /// The first image is the preview; null when there is no media or no image.
        /// </summary>
        public override Asset Preview => Media?.Images?.Count > 0 ? Media.Images[0].File : null;
    }
}
