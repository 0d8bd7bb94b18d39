/*
 * Keeps small persistent lists of ints, one binary file per StorageList value, whose path comes
 * from the StorageListAttribute on that enum value. Add, Update and Remove each run a
 * read-modify-write under one lock shared by every instance and key. After a successful save they
 * publish a ListStorageChangedMessage, with the last flag true only for removals. Each list stays
 * in insertion order, with index 0 the oldest entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DranoRio.Enumeration.Attributes;
using DranoRio.Enumeration.Enums;
using DranoRio.Enumeration.Extensions;
using DranoRio.Framework.Messages;
using DranoRio.Services.Interfaces;
using DranoRio.Utils.Extensions;
using MvvmCross.Plugin.Messenger;

namespace DranoRio.Services.Implementations
{
    public class ListStorageService : IListStorageService
    {
        /// <summary>
        /// Static, so all instances and all keys share one gate; Read and Contains do not take it.
        /// </summary>
        private static readonly SemaphoreSlim storageLock = new SemaphoreSlim(initialCount: 1, maxCount: 1);

        public ListStorageService(IFileStorageService fileStorageService, IMvxMessenger messenger)
        {
            Messenger = messenger;
            FileStorageService = fileStorageService;
        }

        protected IFileStorageService FileStorageService { get; private set; }

        protected IMvxMessenger Messenger { get; private set; }
        
        /// <summary>
        /// A missing or unreadable file reads as empty, so this is false rather than an error.
        /// </summary>
        public async Task<bool> Contains(StorageList key, int item)
        {
            var list = await Read(key);
            return list.Contains(item);
        }

        /// <summary>
        /// True means the item was added; false means an existing item was removed.
        /// </summary>
        public async Task<bool> Toggle(StorageList key, int item)
        {
            return await Contains(key, item)
                ? !await Remove(key, item)
                : await Add(key, item);
        }

        public async Task<bool> Add(StorageList key, int item, int? limit = null)
        {
            await storageLock.WaitAsync();
            try
            {
                var list = await Read(key);

                // An item already present counts as success, with no save and no message.
                if (list.Contains(item))
                    return true;

                // Trims the oldest entry (index 0) before appending, so the list keeps at most
                // limit entries.
                if (limit != null && list.Count >= limit)
                {
                    // With limit 3 and list [5, 7, 9], adding 4 drops 5 and gives [7, 9, 4].
                    list.RemoveAt(0);
                }

                list.Add(item);

                // On a failed save nothing is published and false is returned after the finally
                // releases the lock.
                if (await Save(key, list))
                {
                    Messenger.Publish(new ListStorageChangedMessage(this, key, item, false));
                    return true;
                }
            }
            finally
            {
                storageLock.Release();
            }

            return false;
        }

        public async Task<bool> Update(StorageList key, int item, int? limit = null)
        {
            await storageLock.WaitAsync();
            try
            {
                var list = await Read(key);

                // An existing item moves to the end (newest), a new item is appended; index 0 stays
                // the oldest.
                if (list.Contains(item))
                {
                    // With [5, 7, 9], updating 5 gives [7, 9, 5]; a move never triggers the limit.
                    list.Remove(item);
                    list.Add(item);
                }
                else
                {
                    if (limit != null && list.Count >= limit)
                    {
                        list.RemoveAt(0);
                    }

                    list.Add(item);
                }

                if (await Save(key, list))
                {
                    Messenger.Publish(new ListStorageChangedMessage(this, key, item, false));
                    return true;
                }
            }
            finally
            {
                storageLock.Release();
            }

            return false;
        }

        public async Task<bool> Remove(StorageList key, int item)
        {
            await storageLock.WaitAsync();
            try
            {
                var list = await Read(key);

                if (!list.Contains(item))
                    return true;

                list.Remove(item);

                if (await Save(key, list))
                {
                    Messenger.Publish(new ListStorageChangedMessage(this, key, item, true));
                    return true;
                }
            }
            finally
            {
                storageLock.Release();
            }

            return false;
        }

        /// <summary>
        /// Throws if the key lacks a StorageListAttribute, since its FilePath is read directly.
        /// </summary>
        public async Task<List<int>> Read(StorageList key)
        {
            var storageItem = key.GetAttribute<StorageListAttribute>();
            var filePath = storageItem.FilePath;

            var bytes = await FileStorageService.ReadAsync(filePath);
            if (bytes == null)
            {
                return new List<int>();
            }

            // Decodes consecutive 4-byte ints in machine byte order; integer division drops any
            // trailing bytes, e.g. 10 bytes give 2 items.
            return Enumerable.Range(0, bytes.Length / 4)
                .Select(i => BitConverter.ToInt32(bytes, i * 4))
                .ToList();
        }

        private async Task<bool> Save(StorageList key, List<int> data)
        {
            var storageItem = key.GetAttribute<StorageListAttribute>();
            var filePath = storageItem.FilePath;

            // The method group resolves to GetBytes(int), so three items become 12 bytes, matching
            // what Read decodes.
            var saveData = data.SelectMany(BitConverter.GetBytes).ToArray();

            return await FileStorageService.SaveAsync(filePath, saveData);
        }
    }
}
