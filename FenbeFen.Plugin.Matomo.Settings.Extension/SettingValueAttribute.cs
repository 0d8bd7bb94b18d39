/*
 * Defines an attribute holding one string, read back through Value.
 */
using System;

namespace FenbeFen.Plugin.Matomo.Settings.Extension
{
    public class SettingValueAttribute : Attribute
    {
        /// <summary>
        /// Only this class and subclasses can reassign it.
        /// </summary>
        public String Value { get; protected set; }

        public SettingValueAttribute(String value)
        {
            Value = value;
        }
    }
}
