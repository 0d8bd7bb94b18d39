// Stands in for Mono.Android's Android.Content.ActivityNotFoundException.
using System;

namespace Android.Content
{
    /// <summary>
    /// Derives straight from System.Exception in this stub, unlike Mono.Android, where it derives
    /// from Java.Lang.RuntimeException.
    /// </summary>
    public class ActivityNotFoundException : Exception
    {
        public ActivityNotFoundException(string message) : base(message)
        {
        }
    }
}
