using DranoRio.Models.Converters;
using DranoRio.Models.Entities.System;
using Newtonsoft.Json;

namespace DranoRio.Models.Entities.Stations
{
    [JsonConverter(typeof(ImageConverter))]
    public class Image
    {
        public string Title { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public string Copyright { get; set; } = string.Empty;

        public Image(Asset file)
        {
            File = file;
        }

        public Asset File { get; set; }
        public bool IsTitleAvailable => !string.IsNullOrEmpty(Title);
        public bool IsCopyrightAvailable => !string.IsNullOrEmpty(Copyright);
        public bool IsDescriptionAvailable => !string.IsNullOrEmpty(Description);
        /// <summary>
        /// True when any of the three texts is non-empty, so a view can decide whether to show a
        /// caption area.
        /// </summary>
        public bool IsContentAvailable => IsCopyrightAvailable || IsDescriptionAvailable || IsTitleAvailable;
    }
}
