/*
 * Reports whether an update is available and when the data was last updated; the constructor sets
 * both values.
 */
using DranoRio.Models.Converters;
using Newtonsoft.Json;
using System;

namespace DranoRio.Models.Entities.System
{
    [JsonConverter(typeof(UpdateConverter))]
    public class Update
    {
        public Update(bool isAvailable, DateTime lastUpdatedAt)
        {
            IsAvailable = isAvailable;
            LastUpdatedAt = lastUpdatedAt;
        }
        public bool IsAvailable { get; private set; }
        public DateTime LastUpdatedAt { get; private set; }
    }
}
