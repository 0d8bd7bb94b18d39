/*
 * Attribute carrying a single string value; only this assembly can construct it.
 */
using System;

namespace DranoRio.Enumeration.Attributes
{
    public class LocaleAttribute : Attribute
    {
        public string Value { get; }

        internal LocaleAttribute(string value)
        {
            Value = value;
        }
    }
}
