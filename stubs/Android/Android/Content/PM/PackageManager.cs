// Stands in for Mono.Android's Android.Content.PM.PackageManager: the installed apps, of which
// there are none here besides this one.
namespace Android.Content.PM
{
    public class PackageManager : Java.Lang.Object
    {
    }
}
