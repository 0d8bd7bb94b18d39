// Stands in for Mono.Android's Android.Views.GravityFlags.
using System;

namespace Android.Views
{
    [Flags]
    public enum GravityFlags
    {
        Top = 0x30,
        Start = 0x800003
    }
}
