/*
 * Search-result list that sends the search term and the base filters, together with a page size
 * and a sort order, then shows the results as wrapped walks and loads more pages by following the
 * cursor returned with each page. Initialize starts the first load. ShowMoreWalksCommand pages
 * through LoadMoreWalks, which waits for the first load to finish and shares updateLock with it.
 * Messenger subscriptions keep favourite flags in step with list storage, and a purge message
 * disposes them. The search term and cursor are written to and read back from the state bundle.
 */
using FenbeFen.Plugin.Matomo.Utilities.Attributes;
using DranoRio.Enumeration;
using DranoRio.Framework.Messages;
using DranoRio.Models.Entities.System.List;
using DranoRio.Models.Entities.UI;
using DranoRio.Models.Entities.Walks;
using DranoRio.Services.Interfaces;
using DranoRio.Services.Interfaces.Remote;
using DranoRio.Utils.Exceptions.Network;
using DranoRio.ViewModels.Search.Filter;
using MvvmCross.Commands;
using MvvmCross.Logging;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static FenbeFen.Plugin.Notifications.Enums.Container;
using static FenbeFen.Plugin.Notifications.Enums.Position;
using static FenbeFen.Plugin.Notifications.Enums.Service;
using static FenbeFen.Plugin.Notifications.Enums.Styles;
using static DranoRio.Utils.Extensions.StringExtension;
using static MvvmCross.Mvx;

namespace DranoRio.ViewModels.Search.List
{
    [Tracking("/search/explore")]
    public class ExploreViewModel : BaseFilterableViewModel, IMvxViewModel<string>
    {
        /// <summary>
        /// Cursor from the newest page, null until a page has loaded. Its NextUri carries the query
        /// for the next page.
        /// </summary>
        protected Cursor CurrentCursor { get; set; }
        protected MvxSubscriptionToken ListStorageChangedToken { get; }
        protected MvxSubscriptionToken PurgeViewToken { get; }
        public IListStorageService ListStorageService { get; }
        /// <summary>
        /// Paging runs in its own notify task, apart from LoadWalksTask, which LoadMoreWalks
        /// checks.
        /// </summary>
        public MvxNotifyTask<bool> InfiniteScrollTask { get; protected set; }
        private int _totalCount;

        public int TotalCount
        {
            get => _totalCount;
            set => SetProperty(ref _totalCount, value);
        }

        private string _searchTerm;

        public string SearchTerm
        {
            get => _searchTerm;
            set => SetProperty(ref _searchTerm, value);
        }

        private MvxObservableCollection<ListEntityWrap<Walk>> _walks;

        public MvxObservableCollection<ListEntityWrap<Walk>> Walks
        {
            get => _walks;
            set => SetProperty(ref _walks, value);
        }

        public ExploreViewModel(Acr.Settings.ISettings settingsService, IListStorageService listStorageService, IMvxMessenger messenger, IRemoteService client)
            : base(settingsService, client)
        {
            ListStorageService = listStorageService;
            Walks = new MvxObservableCollection<ListEntityWrap<Walk>>();
            PurgeViewToken = messenger.Subscribe<PurgeMessage>(OnViewDestroy);
            ListStorageChangedToken = messenger.Subscribe<ListStorageChangedMessage>(OnListStorageChanged);
        }

        /// <summary>
        /// MvvmCross calls Prepare before Initialize, so the term is already set when the first
        /// request reads Filter.
        /// </summary>
        public void Prepare(string parameter)
        {
            SearchTerm = parameter;
        }

        public override Task Initialize()
        {
            Refresh();
            // Refresh does not wait for the load, which runs inside the notify task, so Initialize
            // completes at once.
            return Task.FromResult(0);
        }

        public IMvxAsyncCommand<ListEntityWrap<Walk>> SelectedItemChangedCommand =>
            new MvxAsyncCommand<ListEntityWrap<Walk>>(async item => await SelectWalk(item.Entity), item => item != null);

        protected virtual void OnListStorageChanged(ListStorageChangedMessage m)
        {
            switch (m.StorageKey)
            {
                case Enums.StorageList.FAVOURITES:
                    // Only FAVOURITES messages are handled, and a uid that is not in the current
                    // list is ignored.
                    ListEntityWrap<Walk> entity = Walks.FirstOrDefault(w => w.Entity.Uid == m.Item);
                    if (entity != null)
                    {
                        entity.Entity.IsFavourite = !m.IsRemoved;
                    }
                    break;
            }
        }

        #region FILTER

        public override Dictionary<string, object> Filter
        {
            get
            {
                Dictionary<string, object> filter = base.Filter;
                if (!string.IsNullOrEmpty(SearchTerm))
                {
                    // An empty or null term sends only the base filters.
                    filter.Add("term", SearchTerm);
                }

                return filter;
            }
        }

        /// <summary>
        /// ToDictionary throws on a duplicate key, so the base parameters must not already hold
        /// "limit" or "sorting". For example, the term "lake" with no other filters sends
        /// term=lake, limit=26 and sorting=updatedAt:desc.
        /// </summary>
        protected override Dictionary<string, object> RequestParams =>
            base.RequestParams.Concat(new Dictionary<string, object>()
            {
                {"limit", 26},
                {"sorting", "updatedAt:desc"}
            }).ToDictionary(kvp => kvp.Key, kvp => kvp.Value);

        #endregion // FILTER

        #region ENTITY_ACTION

        protected virtual async Task<bool> PrimaryListEntityAction(Walk walk)
        {
            // The toggle result is stored on the walk and also returned, so the flag matches what
            // storage reports.
            return walk.IsFavourite = await ListStorageService.Toggle(Enums.StorageList.FAVOURITES, walk.Uid);
        }

        #endregion // ENTITY_ACTION

        #region INFINITE_SCROLL

        public IMvxCommand ShowMoreWalksCommand =>
            new MvxCommand(InfiniteScroll);

        protected void InfiniteScroll()
        {
            InfiniteScrollTask = MvxNotifyTask.Create(LoadMoreWalks);
            RaisePropertyChanged(() => InfiniteScrollTask);
        }

        protected virtual async Task<bool> LoadMoreWalks()
        {
            // Skips when the first load is still running or there are no more pages, so pages are
            // not fetched twice or past the end; without a cursor there is no next page.
            if (LoadWalksTask.IsNotCompleted || CurrentCursor?.HasNext != true)
            {
                return false;
            }

            try
            {
                await updateLock.WaitAsync();
                // The next request is rebuilt only from the query string of the cursor's NextUri,
                // and the current Filter is not applied again. Every value becomes a string, so
                // "?a=1&b=x" gives a="1" and b="x".
                System.Collections.Specialized.NameValueCollection query =
                    System.Web.HttpUtility.ParseQueryString(CurrentCursor.NextUri.Query);
                Dictionary<string, object> queryString = query.Cast<string>()
                    .ToDictionary(k => k, v => (object)query[v]);

                PageResult<Walk> result = await DradeNexClient.GetWalks(queryString);
                // Passing false appends the page instead of replacing the list.
                SetUpdateResult(result, false);
            }
            catch (Exception e)
            {
                IoCProvider.Resolve<IMvxLog>().ErrorException("Unable to load more walks:", e);
                if (e is NetworkException)
                {
                    ShowNetworkWarning();
                }
                else
                {
                    NotificationService.Show(Localize("ErrorTitle"), Localize("ErrorBody"), INFORMATION, InAppBanner, true, 4);
                }

                // Unlike LoadWalks, a failed page leaves NeedsUpdate unchanged, so regaining the
                // network does not retry it.
                return false;
            }
            finally
            {
                updateLock.Release();
            }

            return true;
        }
        #endregion // INFINITE_SCROLL

        protected override void SetUpdateResult(PageResult<Walk> result, bool isInitialLoad = true)
        {
            // Set from each page's Count, including appended pages.
            TotalCount = result.Count;
            // Replaced on every page, so the next scroll follows the newest NextUri, and a cursor
            // without HasNext stops paging.
            CurrentCursor = result.Cursor;
            if (isInitialLoad)
            {
                Walks.Clear();
            }

            // Each walk's action calls the virtual PrimaryListEntityAction, so subclasses change
            // what the item action does.
            Walks.AddRange(result.Items.Select(x =>
                new ListEntityWrap<Walk>(x, async (y) => await PrimaryListEntityAction(y))));
        }

        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);
            bundle.Data["searchTerm"] = SearchTerm;
            // Bundle data holds strings, so the cursor is stored as JSON and parsed back in
            // ReloadFromBundle.
            bundle.Data["cursor"] = JsonConvert.SerializeObject(CurrentCursor);
        }

        protected override void ReloadFromBundle(IMvxBundle state)
        {
            base.ReloadFromBundle(state);
            SearchTerm = state.Data["searchTerm"];
            // Only the term and cursor come back here; Walks is not restored from the bundle.
            CurrentCursor = JsonConvert.DeserializeObject<Cursor>(state.Data["cursor"]);
        }

        protected virtual void OnViewDestroy(PurgeMessage m)
        {
            // Disposing both tokens ends the subscriptions made in the constructor.
            PurgeViewToken?.Dispose();
            ListStorageChangedToken?.Dispose();
        }
    }
}
