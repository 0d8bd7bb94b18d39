/*
 * Attribute naming the storage key a member maps to; only this assembly can construct it.
 */
using System;

namespace DranoRio.Enumeration.Attributes
{
    public class SettingAttribute : Attribute
    {
        public string StorageKey { get; }

        internal SettingAttribute(string storageKey)
        {
            StorageKey = storageKey;
        }
    }
}
