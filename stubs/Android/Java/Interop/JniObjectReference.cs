// Stands in for Java.Interop's JniObjectReference: the reference to an object's Java peer.
using System;

namespace Java.Interop
{
    public struct JniObjectReference
    {
        private readonly IntPtr _handle;

        public JniObjectReference(IntPtr handle)
        {
            _handle = handle;
        }

        public bool IsValid => _handle != IntPtr.Zero;
    }
}
