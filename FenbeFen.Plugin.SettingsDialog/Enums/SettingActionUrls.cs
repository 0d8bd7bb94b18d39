namespace FenbeFen.Plugin.SettingsDialog.Enums
{
    /// <summary>The system settings screen a dialog opens.</summary>
    public enum SettingActionUrls
    {
        /// <summary>The app's own details screen, where its permissions are granted.</summary>
        App,
        /// <summary>The device's location settings, where the location service is switched on.</summary>
        Location,
        /// <summary>The wireless and network settings.</summary>
        Networks,
        /// <summary>The privacy settings.</summary>
        Privacy
    }
}
