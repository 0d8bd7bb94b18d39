// Stands in for AndroidX.Preference's PreferenceFragmentCompat: a fragment that shows the
// preferences of a preference screen resource, over the default shared preferences.
using Android.OS;

namespace AndroidX.Preference
{
    public abstract class PreferenceFragmentCompat : AndroidX.Fragment.App.Fragment
    {
        public PreferenceManager PreferenceManager { get; } = new PreferenceManager();

        public abstract void OnCreatePreferences(Bundle savedInstanceState, string rootKey);

        /// <summary>
        /// Nothing is drawn here, so the screen is not read.
        /// </summary>
        public void SetPreferencesFromResource(int preferencesResId, string key)
        {
        }
    }
}
