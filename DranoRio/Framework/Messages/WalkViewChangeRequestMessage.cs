/*
 * A messenger message carrying one WalkFragmentViews value; comparing it with == or Equals checks
 * Code only, not Type.
 */
using DranoRio.Enumeration.Types;
using MvvmCross.Plugin.Messenger;

namespace DranoRio.Framework.Messages
{
    public class WalkViewChangeRequestMessage : MvxMessage
    {
        public WalkFragmentViews WalkView { get; }

        public WalkViewChangeRequestMessage(object sender, WalkFragmentViews walkView) : base(sender)
        {
            WalkView = walkView;
        }
    }
}
