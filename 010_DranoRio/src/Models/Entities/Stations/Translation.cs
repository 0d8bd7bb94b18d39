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
        /// Throws when Media or Images is null or when there are no images; the first image is the
        /// preview.
        /// </summary>
        public override Asset Preview => Media.Images[0].File;
    }
}
