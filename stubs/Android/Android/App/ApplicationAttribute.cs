// Stands in for Mono.Android's [Application]: the manifest entry of the application class.
using System;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
        public string Label { get; set; }

        public string Icon { get; set; }

        public string Theme { get; set; }

        public bool ResizeableActivity { get; set; }
    }
}
