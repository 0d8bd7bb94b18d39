/*
 * A messenger message carrying a Branding to apply, together with an AlreadyStored flag that
 * defaults to false and an optional MetaResult exposed as Extract, which is null unless given.
 */
using DranoRio.Framework.Navigation.Results;
using DranoRio.Models.Entities.Account;
using MvvmCross.Plugin.Messenger;

namespace DranoRio.Framework.Messages
{
    public class ApplyBrandingMessage : MvxMessage
    {
        public Branding Branding { get; }
        public MetaResult Extract { get; }
        public bool AlreadyStored { get; }

        public ApplyBrandingMessage(object sender, Branding branding, bool alreadyStored = false, MetaResult extract = null) : base(sender)
        {
            Branding = branding;
            AlreadyStored = alreadyStored;
            Extract = extract;
        }
    }
}
