using System;
using FenbeFen.Plugin.SettingsDialog.Enums;

namespace FenbeFen.Plugin.SettingsDialog
{
    /// <summary>A dialog that offers to open one of the system's settings screens.</summary>
    public interface ISettingsDialog
    {
        /// <summary>Shows the dialog; its confirm button runs settingsAction, then opens the screen.</summary>
        void Show(string title, string message, SettingActionUrls action = SettingActionUrls.App, Action settingsAction = null);

        /// <summary>Closes the dialog if it is shown.</summary>
        void Dismiss();

        /// <summary>Opens the settings screen for the action.</summary>
        void OpenSettings(SettingActionUrls action = SettingActionUrls.App);
    }
}
