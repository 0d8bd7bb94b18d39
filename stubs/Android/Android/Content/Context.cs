// Stands in for Mono.Android's Android.Content.Context. There is no device: starting an
// activity prints the intent, and the location service is a LocationManager. The package is the
// one the app's AndroidManifest.xml (copied beside the program) declares.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Xml.Linq;
using Android.Content.Res;
using Android.Locations;
using Android.Runtime;
using Android.Views.InputMethods;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string LocationService = "location";
        public const string InputMethodService = "input_method";
        public const string AccessibilityService = "accessibility";

        /// <summary>
        /// The manifest is read once, on first use, and a missing file throws here, whereas Android
        /// always knows the app's package.
        /// </summary>
        private static readonly Lazy<string> ManifestPackage = new Lazy<string>(
            () => XDocument.Load(Path.Combine(AppContext.BaseDirectory, "AndroidManifest.xml")).Root.Attribute("package").Value);

        private readonly ConcurrentDictionary<string, Java.Lang.Object> _services = new ConcurrentDictionary<string, Java.Lang.Object>();

        protected Context()
        {
        }

        protected Context(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public virtual string PackageName => ManifestPackage.Value;

        public virtual Android.Content.PM.PackageManager PackageManager { get; } = new Android.Content.PM.PackageManager();

        public virtual Resources Resources { get; } = new Resources();

        public virtual Resources.Theme Theme { get; } = new Resources.Theme();

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case LocationService:
                    return _services.GetOrAdd(name, _ => new LocationManager());
                case InputMethodService:
                    return _services.GetOrAdd(name, _ => new InputMethodManager());
                case AccessibilityService:
                    return _services.GetOrAdd(name, _ => new Android.Views.Accessibility.AccessibilityManager());
                // Any other name gives null in this stub, whereas Android returns a service for
                // many more names, such as the connectivity service.
                default:
                    return null;
            }
        }

        public virtual void StartActivity(Intent intent)
        {
            Console.WriteLine($"StartActivity: {intent}");
        }
    }
}
