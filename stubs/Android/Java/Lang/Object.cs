// Stands in for Mono.Android's Java.Lang.Object, the base of every bound Java type. There is no
// Java peer here, so disposing releases nothing.
using System;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
