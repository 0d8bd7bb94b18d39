/*
 * A messenger message carrying a target Station and an optional WalkFragmentViews. ChangeView is
 * null when omitted, and also when the destination converter's TryParse finds no matching name.
 */
using DranoRio.Enumeration.Types;
using DranoRio.Models.Entities.Stations;
using MvvmCross.Plugin.Messenger;

namespace DranoRio.Framework.Messages
{
    public class WalkDestinationChangeRequestMessage : MvxMessage
    {
        public Station Destination { get; }
        public WalkFragmentViews ChangeView { get; }

        public WalkDestinationChangeRequestMessage(object sender, Station destination, WalkFragmentViews changeView = null) : base(sender)
        {
            Destination = destination;
            ChangeView = changeView;
        }
    }
}
