// Stands in for MvvmCross's subscription token: it keeps a weak subscription alive, and disposing
// it ends the subscription.
using System;

namespace MvvmCross.Plugin.Messenger
{
    public sealed class MvxSubscriptionToken : IDisposable
    {
        private Action _dispose;

        internal MvxSubscriptionToken(Action dispose, object keepAlive)
        {
            _dispose = dispose;
            KeepAlive = keepAlive;
        }

        internal object KeepAlive { get; private set; }

        public void Dispose()
        {
            _dispose?.Invoke();
            _dispose = null;
            KeepAlive = null;
        }
    }
}
