/*
 * A messenger message with no payload; only its type and sender reach subscribers.
 */
using MvvmCross.Plugin.Messenger;

namespace DranoRio.Framework.Messages
{
    public class RaiseAllPropertiesChangedMessage : MvxMessage
    {
        public RaiseAllPropertiesChangedMessage(object sender) : base(sender)
        {
        }
    }
}
