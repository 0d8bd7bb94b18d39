// Stands in for Acr.Settings' settings store contract.
using System;

namespace Acr.Settings
{
    public interface ISettings
    {
        event EventHandler<SettingChangeEventArgs> Changed;

        T Get<T>(string key, T defaultValue = default);

        void Set<T>(string key, T value);

        bool Contains(string key);
    }
}
