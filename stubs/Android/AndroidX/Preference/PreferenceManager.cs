// Stands in for AndroidX.Preference's PreferenceManager. The default shared preferences are the
// Acr.Settings store, and a preference screen is read from the app's Resources/xml/<name>.xml,
// which the build copies beside the program.
using System.IO;
using System.Xml.Linq;
using Acr.Settings;
using Android.Content;

namespace AndroidX.Preference
{
    public static class PreferenceManager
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
    }
}
