/*
 * A messenger message carrying a single DirectionProgressState value, set once in the constructor.
 */
using DranoRio.Enumeration.Enums;
using MvvmCross.Plugin.Messenger;

namespace DranoRio.Framework.Messages
{
    public class DirectionMessage : MvxMessage
    {
        public DirectionProgressState State { get; }

        public DirectionMessage(object sender, DirectionProgressState state) : base(sender)
        {
            State = state;
        }
    }
}
