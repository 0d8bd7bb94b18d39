// Stands in for MonkeyCache.FileStore's Barrel: one JSON file per key under the cache folder,
// holding the expiry, the eTag and the contents.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Essentials;

namespace MonkeyCache.FileStore
{
    public class Barrel : IBarrel
    {
        private static readonly object _lock = new object();

        public static string ApplicationId { get; set; }

        public static IBarrel Current { get; } = new Barrel();

        /// <summary>
        /// A null ApplicationId puts the cache straight under the cache folder here, whereas
        /// MonkeyCache throws when no ApplicationId has been set.
        /// </summary>
        private static string Folder => Path.Combine(FileSystem.CacheDirectory, ApplicationId ?? string.Empty, "MonkeyCacheFS");

        private static string PathFor(string key)
        {
            var hash = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(key)));
            return Path.Combine(Folder, hash);
        }

        public void Add<T>(string key, T data, TimeSpan expireIn, string eTag = null, JsonSerializerSettings jsonSerializationSettings = null)
        {
            var entry = new JObject
            {
                ["key"] = key,
                ["eTag"] = eTag,
                ["expiration"] = DateTime.UtcNow.Add(expireIn),
                ["contents"] = JsonConvert.SerializeObject(data, jsonSerializationSettings)
            };
            lock (_lock)
            {
                Directory.CreateDirectory(Folder);
                File.WriteAllText(PathFor(key), entry.ToString());
            }
        }

        public T Get<T>(string key, JsonSerializerSettings jsonSettings = null)
        {
            var entry = Read(key);
            return entry == null ? default : JsonConvert.DeserializeObject<T>((string)entry["contents"], jsonSettings);
        }

        public bool Exists(string key) => Read(key) != null;

        public bool IsExpired(string key)
        {
            var entry = Read(key);
            return entry == null || (DateTime)entry["expiration"] < DateTime.UtcNow;
        }

        private static JObject Read(string key)
        {
            lock (_lock)
            {
                var path = PathFor(key);
                return File.Exists(path) ? JObject.Parse(File.ReadAllText(path)) : null;
            }
        }
    }
}
