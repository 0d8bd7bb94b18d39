/*
 * List of the walks whose uids are kept in list storage under StorageKey. The walks are fetched by
 * sending those uids as the whole filter in place of any search criteria. Refresh first reads the
 * stored uids and asks the server only when at least one exists, otherwise it clears the list.
 * Storage messages either remove an entry in place or mark the list stale, and a stale list
 * reloads when the view appears or when a preview closes without starting a walk. The item action
 * removes the walk from storage and from the list.
 */
using FenbeFen.Plugin.Matomo.Utilities.Attributes;
using DranoRio.Enumeration;
using DranoRio.Framework.Messages;
using DranoRio.Models.Entities.System.List;
using DranoRio.Models.Entities.UI;
using DranoRio.Models.Entities.Walks;
using DranoRio.Services.Interfaces;
using DranoRio.Services.Interfaces.Remote;
using MvvmCross.Plugin.Messenger;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DranoRio.ViewModels.Search.List
{
    [Tracking("/search/favourite")]
    public class FavouriteViewModel : ExploreViewModel
    {
        protected List<int> StoredValues { get; set; }
        protected virtual Enums.StorageList StorageKey => Enums.StorageList.FAVOURITES;

        public FavouriteViewModel(Acr.Settings.ISettings settingsService, IListStorageService listStorageService, IMvxMessenger messenger,
            IRemoteService client)
            : base(settingsService, listStorageService, messenger, client)
        {
        }

        protected override void OnListStorageChanged(ListStorageChangedMessage m)
        {
            // Messages for other storage lists are ignored.
            if (m.StorageKey != StorageKey) return;

            if (m.IsRemoved)
            {
                RemoveItemFromList(m.Item);
            }
            else
            {
                // A new uid needs server data, so the list is only marked stale and is reloaded
                // later in ViewAppearing or SelectWalk.
                NeedsUpdate = true;
            }
        }

        /// <summary>
        /// Relies on Refresh having set StoredValues first. For example, stored uids 4 and 9 give
        /// "uids" = "4,9", and the inherited RequestParams still adds limit and sorting.
        /// </summary>
        public override Dictionary<string, object> Filter => new Dictionary<string, object>()
        {
            {"uids", string.Join(",", StoredValues)}
        };

        protected override async Task<bool> SelectWalk(Walk item)
        {
            bool hasViewFinished = await base.SelectWalk(item);
            if (!hasViewFinished && NeedsUpdate)
            {
                Refresh();
            }
            return hasViewFinished;
        }

        protected override void Refresh()
        {
            // Blocks the calling thread until the storage read completes, and a failed read
            // surfaces as an AggregateException from Result.
            StoredValues = Task.Run<List<int>>(async () => await ListStorageService.Read(StorageKey)).Result;
            if (StoredValues.Count > 0)
            {
                base.Refresh();
            }
            else
            {
                Walks.Clear();
                // LoadWalksTask is not replaced; raising the change only makes bindings read the
                // existing task again.
                RaisePropertyChanged(() => LoadWalksTask);
            }
        }

        protected bool RemoveItemFromList(int item)
        {
            ListEntityWrap<Walk> entity = Walks.FirstOrDefault(w => w.Entity.Uid == item);
            // When no entry matches, entity is null and Remove returns false.
            return Walks.Remove(entity);
        }

        protected override async Task<bool> PrimaryListEntityAction(Walk walk) =>
            await ListStorageService.Remove(StorageKey, walk.Uid) && RemoveItemFromList(walk.Uid);

        protected override void NotifyEmptyResult()
        {
            //ignore
        }

        public override void ViewAppearing()
        {
            base.ViewAppearing();
            if (NeedsUpdate)
            {
                Refresh();
            }
        }
    }
}
