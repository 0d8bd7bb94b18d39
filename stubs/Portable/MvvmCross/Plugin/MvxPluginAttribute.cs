// Stands in for MvvmCross's marker of a plugin class, found by the setup in the loaded assemblies.
using System;

namespace MvvmCross.Plugin
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class MvxPluginAttribute : Attribute
    {
    }
}
