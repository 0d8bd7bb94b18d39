/*
 * A messenger message carrying the MvvmCross location plugin's permission value as Permission,
 * fixed at construction.
 */
using MvvmCross.Plugin.Location;
using MvvmCross.Plugin.Messenger;

namespace DranoRio.Framework.Messages
{
    public class LocationAuthorizationChangedMessage : MvxMessage
    {
        public MvxLocationPermission Permission { get; }

        public LocationAuthorizationChangedMessage(object sender, MvxLocationPermission permission) : base(sender)
        {
            Permission = permission;
        }
    }
}
