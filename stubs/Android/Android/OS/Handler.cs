// Stands in for Mono.Android's Android.OS.Handler. There is no UI thread to post to here, so a
// posted action runs at once, on the caller's thread.
using System;

namespace Android.OS
{
    public class Handler : Java.Lang.Object
    {
        public Handler()
        {
        }

        public Handler(Looper looper)
        {
        }

        public bool Post(Action action)
        {
            action();
            return true;
        }

        /// <summary>
        /// The delay is not waited for either: the runnable runs at once.
        /// </summary>
        public bool PostDelayed(Java.Lang.IRunnable r, long delayMillis)
        {
            r.Run();
            return true;
        }
    }
}
