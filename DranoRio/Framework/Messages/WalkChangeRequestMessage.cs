/*
 * A messenger message wrapping one WalkStartParameters object, exposed read-only as Parameters.
 */
using DranoRio.Framework.Navigation.Parameters;
using MvvmCross.Plugin.Messenger;

namespace DranoRio.Framework.Messages
{
    public class WalkChangeRequestMessage : MvxMessage
    {
        public WalkStartParameters Parameters { get; }

        public WalkChangeRequestMessage(object sender, WalkStartParameters parameters) : base(sender)
        {
            Parameters = parameters;
        }
    }
}
