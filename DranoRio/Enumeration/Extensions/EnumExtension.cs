using System;
using System.ComponentModel;
using System.Linq;

namespace DranoRio.Enumeration.Extensions
{
    public static class EnumExtension
    {
        /// <summary>
        /// Throws when value has no named member, such as a combined flag, because GetName then
        /// returns null; more than one matching attribute also throws, and none gives null.
        /// </summary>
        public static TAttribute GetAttribute<TAttribute>(this Enum value) where TAttribute : Attribute
        {
            Type type = value.GetType();
            var name = Enum.GetName(type, value);

            return type.GetField(name)
                       .GetCustomAttributes(false).OfType<TAttribute>()
                       .SingleOrDefault();
        }

        public static string GetDescription<T>(this T enumerationValue) where T : struct
        {
            // The struct constraint admits any value type, so the enum check happens at run time.
            Type type = enumerationValue.GetType();
            if (!type.IsEnum)
            {
                throw new ArgumentException("EnumerationValue must be of Enum type", nameof(enumerationValue));
            }

            //Tries to find a DescriptionAttribute for a potential friendly name
            //for the enum
            System.Reflection.MemberInfo[] memberInfo = type.GetMember(enumerationValue.ToString());
            // Unnamed values, such as a plain number or a combined flag list, find no member and
            // fall back to ToString.
            if (memberInfo != null && memberInfo.Length > 0)
            {
                object[] _Attribs = memberInfo[0].GetCustomAttributes(typeof(DescriptionAttribute), false);

                if (_Attribs != null && _Attribs.Length > 0)
                {
                    //Pull out the description value
                    return ((DescriptionAttribute)_Attribs[0]).Description;
                }
            }
            //If we have no description attribute, just return the ToString of the enum
            return enumerationValue.ToString();
        }
    }
}
