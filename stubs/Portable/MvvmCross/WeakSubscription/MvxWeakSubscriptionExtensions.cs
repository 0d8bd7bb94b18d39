// Stands in for MvvmCross's weak event subscription: the source does not keep the handler's owner
// alive; once the owner is collected, or the subscription disposed, the handler is detached.
using System;
using System.Collections.Specialized;
using System.Reflection;

namespace MvvmCross.WeakSubscription
{
    public static class MvxWeakSubscriptionExtensions
    {
        public static IDisposable WeakSubscribe(this INotifyCollectionChanged source, EventHandler<NotifyCollectionChangedEventArgs> eventHandler)
            => new Subscription(source, eventHandler);

        private sealed class Subscription : IDisposable
        {
            /// <summary>
            /// Held strongly here, so a subscription keeps its collection alive while the
            /// subscription is referenced. MvvmCross holds the source through a weak reference.
            /// </summary>
            private readonly INotifyCollectionChanged _source;
            private readonly WeakReference _target;
            private readonly MethodInfo _method;
            private readonly EventHandler<NotifyCollectionChangedEventArgs> _static;

            public Subscription(INotifyCollectionChanged source, EventHandler<NotifyCollectionChangedEventArgs> eventHandler)
            {
                _source = source;
                if (eventHandler.Target == null)
                {
                    _static = eventHandler;
                }
                else
                {
                    _target = new WeakReference(eventHandler.Target);
                    _method = eventHandler.Method;
                }
                _source.CollectionChanged += OnCollectionChanged;
            }

            public void Dispose() => _source.CollectionChanged -= OnCollectionChanged;

            private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                if (_static != null)
                {
                    _static(sender, e);
                    return;
                }
                var target = _target.Target;
                if (target == null)
                {
                    Dispose();
                    return;
                }
                _method.Invoke(target, new[] { sender, e });
            }
        }
    }
}
