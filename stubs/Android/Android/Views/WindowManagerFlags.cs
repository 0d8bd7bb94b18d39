// Stands in for Mono.Android's Android.Views.WindowManagerFlags.
using System;

namespace Android.Views
{
    [Flags]
    public enum WindowManagerFlags
    {
        KeepScreenOn = 0x80
    }
}
