// Stands in for Mono.Android's Java.Lang.Class: the type of a Java object.
using System;

namespace Java.Lang
{
    public sealed class Class : Object
    {
        private readonly Type _type;

        private Class(Type type)
        {
            _type = type;
        }

        public static Class FromType(Type type)
        {
            return new Class(type);
        }

        public bool IsInstance(Object obj)
        {
            return _type.IsInstanceOfType(obj);
        }
    }
}
