// Stands in for Mono.Android's Android.OS.Bundle: saved state handed to OnCreate, by key.
namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
        private readonly System.Collections.Generic.Dictionary<string, Bundle> _bundles = new System.Collections.Generic.Dictionary<string, Bundle>();

        /// <summary>
        /// Null when no bundle is stored under the key.
        /// </summary>
        public Bundle GetBundle(string key)
        {
            return _bundles.TryGetValue(key, out var bundle) ? bundle : null;
        }

        public void PutBundle(string key, Bundle value)
        {
            _bundles[key] = value;
        }
    }
}
