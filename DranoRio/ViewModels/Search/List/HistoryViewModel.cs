/*
 * Shows the walks whose uids are kept in the HISTORY storage list, and otherwise loads and
 * refreshes the same way as favourites. Its SetUpdateResult takes no cursor or count from the
 * result, so TotalCount and CurrentCursor are left as they were. Entries get no item action.
 */
using FenbeFen.Plugin.Matomo.Utilities.Attributes;
using DranoRio.Enumeration;
using DranoRio.Framework.Messages;
using DranoRio.Models.Entities.Walks;
using DranoRio.Models.Entities.System.List;
using DranoRio.Models.Entities.UI;
using DranoRio.Services.Interfaces;
using DranoRio.Services.Interfaces.Remote;
using DranoRio.Utils.Exceptions.Network;
using MvvmCross.Plugin.Messenger;
using System.Linq;
using static FenbeFen.Plugin.Notifications.Enums.Container;
using static FenbeFen.Plugin.Notifications.Enums.Position;
using static FenbeFen.Plugin.Notifications.Enums.Service;
using static FenbeFen.Plugin.Notifications.Enums.Styles;
using static DranoRio.Utils.Extensions.StringExtension;

namespace DranoRio.ViewModels.Search.List
{
    [Tracking("/search/history")]
    public class HistoryViewModel : FavouriteViewModel
    {
        /// <summary>
        /// This key decides which stored uids Refresh reads and which storage messages are handled.
        /// </summary>
        protected override Enums.StorageList StorageKey => Enums.StorageList.HISTORY;

        public HistoryViewModel(Acr.Settings.ISettings settingsService, IListStorageService listStorageService, IMvxMessenger messenger, IRemoteService client)
            : base(settingsService, listStorageService, messenger, client)
        {
        }

        protected override void SetUpdateResult(PageResult<Walk> result, bool isInitialLoad = true)
        {
            if (isInitialLoad)
            {
                Walks.Clear();
            }

            Walks.AddRange(result.Items.Select(x =>
                new ListEntityWrap<Walk>(x, null)));
        }
    }
}
