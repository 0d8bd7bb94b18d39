/*
 * Groups a station's images, one audio asset and videos; the constructor leaves all three null, so
 * readers must guard against missing lists.
 */
using DranoRio.Models.Converters;
using DranoRio.Models.Entities.System;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace DranoRio.Models.Entities.Stations
{
    [JsonConverter(typeof(MediaConverter))]
    public class Media
    {
        public Media()
        {
        }
        public List<Image> Images { get; set; }
        public Asset Audio { get; set; }
        public List<Asset> Videos { get; set; }
    }
}
