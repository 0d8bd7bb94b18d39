// Stands in for AndroidX.AppCompat's AppCompatDelegate: the app-wide vector drawable switch.
namespace AndroidX.AppCompat.App
{
    public static class AppCompatDelegate
    {
        public static bool CompatVectorFromResourcesEnabled { get; set; }
    }
}
