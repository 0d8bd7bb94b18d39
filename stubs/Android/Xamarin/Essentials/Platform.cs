// Stands in for Xamarin.Essentials' Android entry point. The device calls here are this
// machine's, so there is nothing to hook into the application.
using Android.App;

namespace Xamarin.Essentials
{
    public static class Platform
    {
        public static void Init(Application application)
        {
        }
    }
}
