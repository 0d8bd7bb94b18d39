// Stands in for MvvmCross's messenger: delivers on the publishing thread to the subscribers of the
// message's runtime type (and its base types). A weak subscription is held through its token.
using System;
using System.Collections.Generic;
using System.Linq;

namespace MvvmCross.Plugin.Messenger
{
    public class MvxMessengerHub : IMvxMessenger
    {
        private readonly object _lock = new object();
        private readonly List<Subscription> _subscriptions = new List<Subscription>();

        /// <summary>
        /// The tag is ignored here, while MvvmCross keeps it for its tag-based subscription
        /// queries.
        /// </summary>
        public MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null)
            where TMessage : MvxMessage
        {
            Action<MvxMessage> deliver = message => deliveryAction((TMessage)message);
            var subscription = new Subscription(typeof(TMessage), deliver, reference == MvxReference.Strong);
            lock (_lock)
            {
                _subscriptions.Add(subscription);
            }
            return new MvxSubscriptionToken(() => Remove(subscription), deliver);
        }

        public void Publish<TMessage>(TMessage message) where TMessage : MvxMessage => Publish((MvxMessage)message);

        public void Publish(MvxMessage message)
        {
            List<Action<MvxMessage>> receivers;
            lock (_lock)
            {
                _subscriptions.RemoveAll(s => s.Delivery == null);
                // Subscribers of a base type also receive the message here, while MvvmCross
                // delivers only to subscribers of the exact published type.
                receivers = _subscriptions
                    .Where(s => s.MessageType.IsInstanceOfType(message))
                    .Select(s => s.Delivery)
                    .Where(d => d != null)
                    .ToList();
            }
            foreach (var receiver in receivers)
            {
                receiver(message);
            }
        }

        private void Remove(Subscription subscription)
        {
            lock (_lock)
            {
                _subscriptions.Remove(subscription);
            }
        }

        private sealed class Subscription
        {
            private readonly Action<MvxMessage> _strong;
            private readonly WeakReference<Action<MvxMessage>> _weak;

            public Subscription(Type messageType, Action<MvxMessage> delivery, bool strong)
            {
                MessageType = messageType;
                if (strong)
                {
                    _strong = delivery;
                }
                else
                {
                    _weak = new WeakReference<Action<MvxMessage>>(delivery);
                }
            }

            public Type MessageType { get; }

            public Action<MvxMessage> Delivery => _strong ?? (_weak.TryGetTarget(out var target) ? target : null);
        }
    }
}
