// Stands in for Acr.Settings' change event data.
using System;

namespace Acr.Settings
{
    public class SettingChangeEventArgs : EventArgs
    {
        public SettingChangeEventArgs(SettingChangeAction action, string key, object value)
        {
            Action = action;
            Key = key;
            Value = value;
        }

        public SettingChangeAction Action { get; }

        public string Key { get; }

        public object Value { get; }
    }
}
