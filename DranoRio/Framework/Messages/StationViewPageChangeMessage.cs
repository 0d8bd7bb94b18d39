using MvvmCross.Plugin.Messenger;

namespace DranoRio.Framework.Messages
{
    /// <summary>
    /// A messenger message carrying an IsForward flag and a ShouldBeActivated flag; the second is
    /// false unless the caller passes true.
    /// </summary>
    public class StationViewPageChangeMessage : MvxMessage
    {
        public bool IsForward { get; }
        public bool ShouldBeActivated { get; }

        public StationViewPageChangeMessage(object sender, bool isForward, bool shouldBeActivated = false) : base(sender)
        {
            IsForward = isForward;
            ShouldBeActivated = shouldBeActivated;
        }
    }
}
