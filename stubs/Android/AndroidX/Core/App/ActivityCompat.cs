// Stands in for AndroidX.Core's ActivityCompat. Permissions count as granted here, so a request
// asks nobody.
using Android.App;

namespace AndroidX.Core.App
{
    public static class ActivityCompat
    {
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
        }
    }
}
