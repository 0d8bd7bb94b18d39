// Stands in for Mono.Android's Android.Provider.Settings: the settings screens' actions.
namespace Android.Provider
{
    public static class Settings
    {
        public const string ActionApplicationDetailsSettings = "android.settings.APPLICATION_DETAILS_SETTINGS";
        public const string ActionLocationSourceSettings = "android.settings.LOCATION_SOURCE_SETTINGS";
        public const string ActionWirelessSettings = "android.settings.WIRELESS_SETTINGS";
        public const string ActionPrivacySettings = "android.settings.PRIVACY_SETTINGS";
        public const string ActionSettings = "android.settings.SETTINGS";
    }
}
