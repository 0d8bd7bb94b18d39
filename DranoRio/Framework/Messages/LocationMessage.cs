/*
 * A messenger message carrying one Coordinate as Location, set once in the constructor.
 */
using DranoRio.Models.Entities.Locations;
using MvvmCross.Plugin.Messenger;

namespace DranoRio.Framework.Messages
{
    public class LocationMessage : MvxMessage
    {
        public Coordinate Location { get; }

        public LocationMessage(object sender, Coordinate location) : base(sender)
        {
            Location = location;
        }
    }
}
