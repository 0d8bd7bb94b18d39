// Stands in for MonkeyCache's cache contract.
using System;
using Newtonsoft.Json;

namespace MonkeyCache
{
    public interface IBarrel
    {
        void Add<T>(string key, T data, TimeSpan expireIn, string eTag = null, JsonSerializerSettings jsonSerializationSettings = null);

        T Get<T>(string key, JsonSerializerSettings jsonSettings = null);

        bool Exists(string key);

        bool IsExpired(string key);
    }
}
