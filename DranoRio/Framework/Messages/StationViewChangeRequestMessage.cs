using DranoRio.Enumeration.Enums;
using MvvmCross.Plugin.Messenger;

namespace DranoRio.Framework.Messages
{
    /// <summary>
    /// A messenger message carrying a StationViewTabBarItem request fixed at construction, and an
    /// ImagePosition that stays 0 unless set after creation.
    /// </summary>
    public class StationViewChangeRequestMessage : MvxMessage
    {
        public StationViewTabBarItem Request { get; }
        public int ImagePosition { get; set; }

        public StationViewChangeRequestMessage(object sender, StationViewTabBarItem request) : base(sender)
        {
            Request = request;
        }
    }
}
