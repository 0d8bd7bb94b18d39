// Stands in for Mono.Android's listener of shared preference changes.
namespace Android.Content
{
    public interface ISharedPreferencesOnSharedPreferenceChangeListener
    {
        void OnSharedPreferenceChanged(ISharedPreferences sharedPreferences, string key);
    }
}
