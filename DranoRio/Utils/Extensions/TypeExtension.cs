using System;

namespace DranoRio.Utils.Extensions
{
    public static class TypeExtension
    {
        /// <summary>
        /// The type's name without the "`1" arity suffix of a generic type.
        /// </summary>
        public static string GetNameWithoutGenericArity(this Type type)
        {
            var index = type.Name.IndexOf('`');

            return index < 0 ? type.Name : type.Name.Substring(0, index);
        }
    }
}
