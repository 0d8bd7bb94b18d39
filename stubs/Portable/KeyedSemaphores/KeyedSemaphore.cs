// Stands in for KeyedSemaphores: one lock per key, handed on to the AsyncKeyedLock package.
using System;
using System.Threading;
using System.Threading.Tasks;
using AsyncKeyedLock;

namespace KeyedSemaphores
{
    public static class KeyedSemaphore
    {
        private static readonly AsyncKeyedLocker<string> _locker = new AsyncKeyedLocker<string>();

        public static async Task<IDisposable> LockAsync(string key, CancellationToken cancellationToken = default)
            => await _locker.LockAsync(key, cancellationToken).ConfigureAwait(false);
    }
}
