// Stands in for Mono.Android's Android.Runtime.PreserveAttribute: what the linker must keep.
using System;

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers { get; set; }
    }
}
