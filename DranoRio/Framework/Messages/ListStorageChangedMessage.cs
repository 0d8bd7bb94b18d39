/*
 * A messenger message with three read-only values: a StorageList key, an integer item and an
 * IsRemoved flag.
 */
using DranoRio.Enumeration.Enums;
using MvvmCross.Plugin.Messenger;

namespace DranoRio.Framework.Messages
{
    public class ListStorageChangedMessage : MvxMessage
    {
        public int Item { get; }

        public bool IsRemoved { get; }

        public StorageList StorageKey { get; }

        /// <summary>
        /// The constructor's argument order is key, item, flag, which differs from the order in
        /// which the properties are declared.
        /// </summary>
        public ListStorageChangedMessage(object sender, StorageList storageKey, int item, bool isRemoved) : base(sender)
        {
            Item = item;
            IsRemoved = isRemoved;
            StorageKey = storageKey;
        }
    }
}
