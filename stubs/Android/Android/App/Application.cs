// Stands in for Mono.Android's Android.App.Application: the one application context. The
// application that Android creates (here: the launcher) becomes Application.Context.
using System;
using Android.Runtime;

namespace Android.App
{
    public class Application : Android.Content.Context
    {
        private static Android.Content.Context _context;

        public Application()
        {
        }

        public Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            _context = this;
        }

        public static Android.Content.Context Context => _context ??= new Application();

        public virtual void OnCreate()
        {
        }

        public virtual void OnLowMemory()
        {
        }

        public virtual void OnTrimMemory(Android.Content.TrimMemory level)
        {
        }
    }
}
