/*
 * Shows one entry per translation locale of a walk, so that each locale can be downloaded for
 * offline use or removed, with download progress and stored size. Prepare must run first. It sets
 * Walk, builds the item list and gives each item its download and remove callbacks. Initialize
 * then fills in sizes for the items already stored. A running download keeps its
 * CancellationTokenSource on the item, so that leaving the view can cancel it, and the source is
 * disposed and cleared when the download ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Acr.UserDialogs;
using FenbeFen.Plugin.Notifications.Enums;
using DranoRio.Models.Entities.UI.Offline;
using DranoRio.Models.Entities.Walks;
using DranoRio.Services.Interfaces.Offline;
using DranoRio.Utils.Exceptions.Offline;
using DranoRio.Utils.Extensions;
using MvvmCross.Logging;
using MvvmCross.ViewModels;
using Xamarin.Essentials;

namespace DranoRio.ViewModels.Offline
{
    public class OfflineDataViewModel : BaseViewModel, IMvxViewModel<Walk>
    {
        private List<OfflineDataItem> _itemSource;

        private IOfflineStorageService OfflineStorageService { get; }
        private IOfflineAvaibilityService OfflineAvaibilityService { get; }

        private MvvmCross.Logging.IMvxLog LogService { get; }
        private IUserDialogs DialogService { get;  }

        public Walk Walk { get; private set; }

        public List<OfflineDataItem> ItemSource
        {
            get => _itemSource;
            set => SetProperty(ref _itemSource, value);
        }

        public OfflineDataViewModel(IOfflineStorageService offlineStorageService, IOfflineAvaibilityService offlineAvaibilityService, IUserDialogs dialogService, MvvmCross.Logging.IMvxLog logService)
        {
            LogService = logService;
            DialogService = dialogService;
            OfflineStorageService = offlineStorageService;
            OfflineAvaibilityService = offlineAvaibilityService;
        }
      
        public void Prepare(Walk parameter)
        {
            Walk = parameter;
            // The stored and update-available flags are read once per translation here. After
            // that, only DownloadAction and RemoveAction change them, and they do so directly on
            // the item.
            ItemSource = Walk.Translations
                .Select(x => new OfflineDataItem(x
                    , isStored: OfflineAvaibilityService.IsStored(Walk.Uid, x.Locale)
                    , isUpdateAvailable: OfflineAvaibilityService.IsUpdateAvailable(Walk.Uid, x.Locale)
                    , async (y) => await this.DownloadAction(y)
                    , async (y) => await this.RemoveAction(y)
                    )).ToList();
        }

        public override Task Initialize()
        {
            // The sizes of all stored items are calculated concurrently, and each result is
            // written back to its item. Items that are not stored keep their default size.
            // ItemSource and Walk come from Prepare, so Prepare must have run before this.
            return Task.WhenAll(
                ItemSource.Where(x=>x.IsStored).Select(async x=> x.Size = await OfflineStorageService.CalculateSizeAsync(Walk.Uid, x.Translation.Locale))
            );
        }

        protected async Task DownloadAction(OfflineDataItem item)
        {
            // The user is asked to confirm only when there is internet access with no Wi-Fi
            // profile, as on mobile data. With no internet access at all, the download is
            // attempted without asking.
            if (Connectivity.NetworkAccess == NetworkAccess.Internet && !Connectivity.ConnectionProfiles.Contains(ConnectionProfile.WiFi)) {
                bool hasToContinue = await DialogService.ConfirmAsync(new ConfirmConfig() { Message = "NoWifiMessage".Localize(string.Empty, nameof(OfflineDataViewModel)), OkText = "ActionYes".Localize(), CancelText = "ActionNo".Localize(), Title = "NoWifiTitle".Localize(string.Empty, nameof(OfflineDataViewModel)) });
                if (!hasToContinue)
                    return;
            }

            try
            {
                var progress = new Progress<float>(
                    percent =>
                    {
                        // The reported value is scaled by 100, so a report of 0.42 shows as 42.
                        item.Downloadprogress = percent * 100; 
                    }
                );
            
                item.IsDownloading = true;
                item.CancellationTokenSource = new CancellationTokenSource();
                
                await OfflineStorageService.StoreAsync(Walk.Uid, item.Translation.Locale, progress, item.CancellationTokenSource.Token);
                // IsStored is set only after StoreAsync has finished. The size is then read back
                // from storage rather than taken from the download.
                item.IsStored = true;
                item.Size = await OfflineStorageService.CalculateSizeAsync(Walk.Uid, item.Translation.Locale);
                NotificationService.Show("DownloadSuccessfull".Localize(string.Empty, nameof(OfflineDataViewModel)), service : Service.MvvmCross);
            }

            catch (OfflineStoreException ex)
            {
                // Only OfflineStoreException is turned into a logged error and a notification. Any
                // other exception, cancellation included, leaves this method after the finally
                // block has run.
                LogService.ErrorException("Unable to store offline version", ex);
                NotificationService.Show("DownloadError".Localize(string.Empty, nameof(OfflineDataViewModel)), string.Empty, style : Styles.Error, service: Service.MvvmCross);
            }

            finally
            {
                // This runs on success, failure and cancellation. As a result, the item never
                // stays in the downloading state and its token source is never reused.
                item.IsDownloading = false;
                item.CancellationTokenSource?.Dispose();
                item.CancellationTokenSource = null;
            }
        }

        protected async Task RemoveAction(OfflineDataItem item)
        {
            // The locale is localized as a language name and inserted into the confirmation
            // message.
            var hasToRemove = await DialogService.ConfirmAsync(new ConfirmConfig() { Message = "AskRemoveMessage".Localize(string.Empty, nameof(OfflineDataViewModel), item.Translation.Locale.Localize(string.Empty, "Language")),OkText = "ActionYes".Localize() , CancelText ="ActionNo".Localize(), Title = "AskRemoveTitle".Localize(string.Empty, nameof(OfflineDataViewModel))});
            if (!hasToRemove)
                return;

            // IsStored is cleared only after RemoveAsync returns. Size is left unchanged.
            await OfflineStorageService.RemoveAsync(Walk.Uid, item.Translation.Locale);
            item.IsStored = false;
        }

        public override void ViewDisappearing()
        {
            base.ViewDisappearing();

            // Cancels every running download when the view goes away. Because the property is
            // nulled here, the download's own finally block finds it null and skips its dispose.
            ItemSource?.ForEach(i => { i.CancellationTokenSource?.Cancel(); i.CancellationTokenSource?.Dispose(); i.CancellationTokenSource = null; });
        }
    }
}
