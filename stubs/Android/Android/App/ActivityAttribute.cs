// Stands in for Mono.Android's [Activity]: the manifest entry of an activity class.
using System;
using Android.Content.PM;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }

        public string Theme { get; set; }

        public bool MainLauncher { get; set; }

        public bool NoHistory { get; set; }

        public ScreenOrientation ScreenOrientation { get; set; }

        public ConfigChanges ConfigurationChanges { get; set; }

        public bool ClearTaskOnLaunch { get; set; }

        public LaunchMode LaunchMode { get; set; }

        public Android.Views.SoftInput WindowSoftInputMode { get; set; }

        /// <summary>
        /// The activity that Up navigation returns to.
        /// </summary>
        public Type ParentActivity { get; set; }
    }
}
