/*
 * Locale-keyed base for title, description and a preview asset; Preview is virtual so subtypes can
 * derive it instead of storing it.
 */
using DranoRio.Models.Entities.System;
using Newtonsoft.Json;

namespace DranoRio.Models.Entities.Translations
{
    public class Translation
    {
        public Translation(string locale)
        {
            Locale = locale;
        }
        public string Locale { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public virtual Asset Preview { get; set; }
    }
}
