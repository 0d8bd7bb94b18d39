/*
 * A messenger message with no payload beyond its sender.
 */
namespace DranoRio.Models.Entities.UI
{
    public class TabItemCollectionChangedEvent : MvvmCross.Plugin.Messenger.MvxMessage
    {
        public TabItemCollectionChangedEvent(object sender) : base(sender)
        {
        }
    }
}
