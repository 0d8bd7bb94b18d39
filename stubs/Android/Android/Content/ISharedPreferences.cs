// Stands in for Mono.Android's Android.Content.ISharedPreferences: a store of settings that tells
// its listeners which key changed.
namespace Android.Content
{
    public interface ISharedPreferences
    {
        void RegisterOnSharedPreferenceChangeListener(ISharedPreferencesOnSharedPreferenceChangeListener listener);

        void UnregisterOnSharedPreferenceChangeListener(ISharedPreferencesOnSharedPreferenceChangeListener listener);
    }
}
