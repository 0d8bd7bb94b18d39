// Stands in for Mono.Android's Java.Lang.JavaSystem (java.lang.System): the system properties,
// with defaults taken from this machine.
using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;

namespace Java.Lang
{
    public static class JavaSystem
    {
        private static readonly ConcurrentDictionary<string, string> _properties = CreateDefaults();

        public static string GetProperty(string key)
        {
            return _properties.TryGetValue(key, out var value) ? value : null;
        }

        public static string SetProperty(string key, string value)
        {
            string previous = GetProperty(key);
            _properties[key] = value;
            return previous;
        }

        private static ConcurrentDictionary<string, string> CreateDefaults()
        {
            var properties = new ConcurrentDictionary<string, string>();
            properties["os.name"] = RuntimeInformation.IsOSPlatform(OSPlatform.Linux) ? "Linux" : RuntimeInformation.OSDescription;
            properties["os.version"] = Environment.OSVersion.Version.ToString();
            properties["os.arch"] = RuntimeInformation.OSArchitecture.ToString().ToLowerInvariant();
            // The shape of the agent string that Android's runtime reports, filled from this machine.
            properties["http.agent"] = $"Dalvik/2.1.0 ({properties["os.name"]}; U; {RuntimeInformation.OSDescription}; {Environment.MachineName})";
            return properties;
        }
    }
}
