/*
 * A messenger message with no payload beyond its sender; subscribers act on its type alone.
 */
using MvvmCross.Plugin.Messenger;

namespace DranoRio.Framework.Messages
{
    public class PurgeMessage : MvxMessage
    {
        public PurgeMessage(object sender) : base(sender)
        {
        }
    }
}
