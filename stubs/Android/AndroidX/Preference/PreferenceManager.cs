// Stands in for AndroidX.Preference's PreferenceManager. The default shared preferences are the
// Acr.Settings store, whose changes reach the registered listeners, and a preference screen is read
// from the app's Resources/xml/<name>.xml, which the build copies beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Acr.Settings;
using Android.Content;

namespace AndroidX.Preference
{
    public class PreferenceManager : Java.Lang.Object
    {
        private static readonly XNamespace AndroidNamespace = "http://schemas.android.com/apk/res/android";

        /// <summary>
        /// Stores the android:defaultValue of each preference whose key has no value yet; values
        /// already set are kept, whether or not readAgain is set.
        /// </summary>
        public static void SetDefaultValues(Context context, int resId, bool readAgain)
        {
            var name = context.Resources.GetResourceEntryName(resId);
            var screen = XDocument.Load(Path.Combine(System.AppContext.BaseDirectory, "Resources", "xml", name + ".xml"));
            foreach (var preference in screen.Descendants())
            {
                var key = (string)preference.Attribute(AndroidNamespace + "key");
                var defaultValue = (string)preference.Attribute(AndroidNamespace + "defaultValue");
                if (key != null && defaultValue != null && !CrossSettings.Current.Contains(key))
                {
                    CrossSettings.Current.Set(key, defaultValue);
                }
            }
        }

        public ISharedPreferences SharedPreferences { get; } = new SettingsPreferences();

        private sealed class SettingsPreferences : ISharedPreferences
        {
            private readonly Dictionary<ISharedPreferencesOnSharedPreferenceChangeListener, EventHandler<SettingChangeEventArgs>> _handlers
                = new Dictionary<ISharedPreferencesOnSharedPreferenceChangeListener, EventHandler<SettingChangeEventArgs>>();

            public void RegisterOnSharedPreferenceChangeListener(ISharedPreferencesOnSharedPreferenceChangeListener listener)
            {
                EventHandler<SettingChangeEventArgs> handler = (sender, e) => listener.OnSharedPreferenceChanged(this, e.Key);
                _handlers[listener] = handler;
                CrossSettings.Current.Changed += handler;
            }

            public void UnregisterOnSharedPreferenceChangeListener(ISharedPreferencesOnSharedPreferenceChangeListener listener)
            {
                if (_handlers.Remove(listener, out var handler))
                {
                    CrossSettings.Current.Changed -= handler;
                }
            }
        }
    }
}
