// Stands in for Mono.Android's Java.Lang.Object, the base of every bound Java type. There is no
// Java peer here: the handle only marks the object as live until it is disposed.
using System;
using System.Threading;
using Android.Runtime;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        private static long _lastHandle;

        public Object()
        {
            Handle = new IntPtr(Interlocked.Increment(ref _lastHandle));
        }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; private set; }

        /// <summary>
        /// Valid until the object is disposed.
        /// </summary>
        public Java.Interop.JniObjectReference PeerReference => new Java.Interop.JniObjectReference(Handle);

        public void Dispose()
        {
            Dispose(true);
            Handle = IntPtr.Zero;
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
