/*
 * A messenger message that carries a Branding object to subscribers together with the sender
 * passed to MvxMessage.
 */
using DranoRio.Models.Entities.Account;
using MvvmCross.Plugin.Messenger;

namespace DranoRio.Framework.Messages
{
    public class BrandingChangedMessage : MvxMessage
    {
        public Branding Branding { get; }

        public BrandingChangedMessage(object sender, Branding branding) : base(sender)
        {
            Branding = branding;
        }
    }
}
