/*
 * A messenger message carrying one Station as Destination, stored as given in the constructor and
 * read-only afterwards.
 */
using DranoRio.Models.Entities.Stations;
using MvvmCross.Plugin.Messenger;

namespace DranoRio.Framework.Messages
{
    public class DestinationLocalizationChangedMessage : MvxMessage
    {
        public Station Destination { get; }

        public DestinationLocalizationChangedMessage(object sender, Station destination) : base(sender)
        {
            Destination = destination;
        }
    }
}
