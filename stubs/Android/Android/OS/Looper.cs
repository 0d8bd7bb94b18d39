// Stands in for Mono.Android's Android.OS.Looper.
namespace Android.OS
{
    public class Looper : Java.Lang.Object
    {
        private Looper()
        {
        }

        public static Looper MainLooper { get; } = new Looper();
    }
}
