/*
 * Shared base for walk-list screens: it builds a query from the stored filter settings, fetches a
 * page of walks from the remote client and hands the page to a subclass through SetUpdateResult.
 * Refresh wraps LoadWalks in a notify task and raises a change so bindings pick up the new task.
 * LoadWalks holds updateLock for the whole request, and subclasses take the same lock when paging.
 * NeedsUpdate is cleared when a load starts and set again on failure, so regaining internet access
 * reloads the list. Selecting a walk goes through a preview screen, and the walk view opens only
 * when the preview returns start parameters.
 */
using DranoRio.Enumeration;
using DranoRio.Enumeration.Attributes;
using DranoRio.Enumeration.Extensions;
using DranoRio.Framework.Navigation.Parameters;
using DranoRio.Models.Entities.UI;
using DranoRio.Models.Entities.Walks;
using DranoRio.Services.Interfaces.Remote;
using DranoRio.Utils.Exceptions.Network;
using DranoRio.ViewModels.Search.Preview;
using DranoRio.ViewModels.WalkView;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Logging;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Acr.Settings;
using DranoRio.Models.Entities.System.List;
using Xamarin.Essentials;
using static DranoRio.Utils.Extensions.StringExtension;

namespace DranoRio.ViewModels.Search.Filter
{
    public abstract class BaseFilterableViewModel : BaseViewModel
    {
        public ISettings SettingsService { get; }
        public IRemoteService DradeNexClient { get; }
        /// <summary>
        /// A single-slot semaphore, so only one request that changes the list runs at a time,
        /// whether it is a full load or a page added by a subclass.
        /// </summary>
        protected SemaphoreSlim updateLock = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Starts true, so the first connectivity change to internet triggers a load.
        /// </summary>
        public bool NeedsUpdate { get; protected set; } = true;

        public BaseFilterableViewModel(ISettings settingsService, IRemoteService client)
        {
            SettingsService = settingsService;
            DradeNexClient = client;
            IsNetworkRequired = true;
        }

        /// <summary>
        /// Returns true only when the preview came back with start parameters and the walk view was
        /// opened, and false when the preview closed with null.
        /// </summary>
        protected virtual async Task<bool> SelectWalk(Walk item)
        {
            WalkStartParameters walkStartParameters = await NavigationService
                .Navigate<WalkPreviewViewModel, PreviewParameters, WalkStartParameters>(new PreviewParameters(entity: item));
            if (walkStartParameters != null)
            {
                await NavigationService.Navigate<FragmentViewModel, WalkStartParameters>(walkStartParameters);
                return true;
            }

            return false;
        }


        #region FILTER_PARAMS

        /// <summary>
        /// The filter screen returns a bool, and the list reloads only when that bool is true.
        /// </summary>
        public IMvxAsyncCommand NavigateFilterCommand => new MvxAsyncCommand(async () =>
        {
            if (await NavigationService.Navigate<SearchFilterViewModel, bool>())
            {
                Refresh();
            }
        });

        public virtual Dictionary<string, object> Filter
        {
            get
            {
                Dictionary<string, object> filter = new Dictionary<string, object>();
                // Builds a CategorieItem for every enum value and keeps those with IsSearchEnabled
                // set. For example, enabled values 1 and 3 give "categories" = "1,3", and no
                // enabled value leaves the key out.
                var categories = ((Enums.WalkCategorie[])Enum.GetValues(typeof(Enums.WalkCategorie)))
                    .Select(c => new CategorieItem(c)).Where(item => item.IsSearchEnabled).ToList();
                if (categories.Count > 0)
                    filter.Add("categories", string.Join(",", categories.Select(item => (int)item.Categorie)));
                // The storage key comes from the SettingAttribute on FILTER_LANGUAGE. The
                // empty-list default means no "locale" entry is added.
                var choosenLanguages = SettingsService.Get(
                    Enums.Filter.FILTER_LANGUAGE.GetAttribute<SettingAttribute>().StorageKey,
                    new List<string>());
                if (choosenLanguages.Count > 0)
                    filter.Add("locale",  string.Join(",", choosenLanguages));
                
                return filter;
            }
        }

        /// <summary>
        /// Lets subclasses add request-only values such as paging while Filter keeps only the
        /// search criteria.
        /// </summary>
        protected virtual Dictionary<string, object> RequestParams => Filter;

        #endregion // FILTER_PARAMS

        #region LOAD_DATA

        public MvxNotifyTask<bool> LoadWalksTask { get; protected set; }

        public IMvxCommand RefreshCommand => new MvxCommand(Refresh);

        protected virtual void Refresh()
        {
            LoadWalksTask = MvxNotifyTask.Create(LoadWalks);
            RaisePropertyChanged(() => LoadWalksTask);
        }


        protected override void OnNetworkStatusChanged(object sender, ConnectivityChangedEventArgs e)
        {
            base.OnNetworkStatusChanged(sender, e);
            // Reloads only when internet is available and the last load failed or the data was
            // marked stale.
            if (e.NetworkAccess == NetworkAccess.Internet && NeedsUpdate)
            {
                Refresh();
            }
        }

        protected virtual async Task<bool> LoadWalks()
        {
            await updateLock.WaitAsync();
            try
            {
                // Cleared before the request, so a connectivity change during the load does not
                // start a second one.
                NeedsUpdate = false;
                PageResult<Walk> result = await DradeNexClient.GetWalks(RequestParams);
                SetUpdateResult(result);
                // The banner depends on the reported Count being zero, not on the item list.
                if(result.Count == 0) NotifyEmptyResult();
            }
            catch (Exception e)
            {
                Mvx.IoCProvider.Resolve<IMvxLog>().ErrorException("REFRESH:", e);
                NeedsUpdate = true;
                if (e is NetworkException)
                {
                    ShowNetworkWarning();
                }
                else
                {
                    NotificationService.Show(Localize("ErrorTitle"), Localize("ErrorBody"), FenbeFen.Plugin.Notifications.Enums.Styles.INFORMATION,
                        FenbeFen.Plugin.Notifications.Enums.Service.InAppBanner, true, 4);
                }

                return false;
            }
            finally
            {
                // Released in finally, so a failed load does not block later loads or paging.
                updateLock.Release();
            }

            return true;
        }

        /// <summary>
        /// isInitialLoad true means the page replaces the list, and false means it is appended.
        /// </summary>
        protected abstract void SetUpdateResult(PageResult<Walk> result, bool isInitialLoad = true);

        protected virtual void NotifyEmptyResult()
        {
            NotificationService.Show(Localize("NoResultTitle", "", "SearchViewModel"), Localize("NoResultBody", "", "SearchViewModel"),
                FenbeFen.Plugin.Notifications.Enums.Styles.Neutral, FenbeFen.Plugin.Notifications.Enums.Service.InAppBanner,
                true, 4);
        }
        #endregion //LOAD_DATA
    }
}
