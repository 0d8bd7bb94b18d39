// Stands in for Acr.Settings' kinds of setting change.
namespace Acr.Settings
{
    public enum SettingChangeAction
    {
        Add,
        Update
    }
}
