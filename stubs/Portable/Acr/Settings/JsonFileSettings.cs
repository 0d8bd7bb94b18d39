// Stands in for Acr.Settings' platform store: the settings live as one JSON object in settings.json
// in the app's data folder, read and written on each call so they persist across runs.
using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Essentials;

namespace Acr.Settings
{
    public class JsonFileSettings : ISettings
    {
        private readonly object _lock = new object();

        public event EventHandler<SettingChangeEventArgs> Changed;

        private static string FilePath => Path.Combine(FileSystem.AppDataDirectory, "settings.json");

        public T Get<T>(string key, T defaultValue = default)
        {
            lock (_lock)
            {
                var value = Load()[key];
                return value == null ? defaultValue : value.ToObject<T>();
            }
        }

        public void Set<T>(string key, T value)
        {
            SettingChangeAction action;
            lock (_lock)
            {
                var settings = Load();
                action = settings.ContainsKey(key) ? SettingChangeAction.Update : SettingChangeAction.Add;
                settings[key] = value == null ? JValue.CreateNull() : JToken.FromObject(value);
                File.WriteAllText(FilePath, settings.ToString(Formatting.Indented));
            }
            Changed?.Invoke(this, new SettingChangeEventArgs(action, key, value));
        }

        public bool Contains(string key)
        {
            lock (_lock)
            {
                return Load().ContainsKey(key);
            }
        }

        private static JObject Load() => File.Exists(FilePath) ? JObject.Parse(File.ReadAllText(FilePath)) : new JObject();
    }
}
