/*
 * A messenger message that takes its item as object and casts it to Walk, so a non-Walk argument
 * throws InvalidCastException.
 */
using DranoRio.Models.Entities.Walks;
using MvvmCross.Plugin.Messenger;

namespace DranoRio.Framework.Messages
{
    public class ToggleWalkFavouriteStateMessage : MvxMessage
    {
        public Walk Walk { get; }

        public ToggleWalkFavouriteStateMessage(object sender, object item) : base(sender)
        {
            Walk = (Walk)item;
        }
    }
}
