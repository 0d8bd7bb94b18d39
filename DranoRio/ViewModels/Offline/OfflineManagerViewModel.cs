/*
 * Lists the walks stored for offline use with their sizes, and lets the user update one, remove
 * one, or clear them all. RefreshAsync is the hub. It reloads the items from OfflineService and
 * rebuilds ItemSource, whose setter wires each item's remove command. It then recalculates the
 * total size and each item's size. Initialize, a successful item update and ClearAll all run it.
 * Long-running work is exposed as MvxNotifyTask properties, and their completion gates the refresh
 * and clear commands. Each downloading item holds its own CancellationTokenSource, which
 * ViewDisappearing cancels.
 */
using Acr.UserDialogs;
using DranoRio.Models.Entities.UI.Offline;
using DranoRio.Services.Interfaces.Offline;
using DranoRio.Utils.Exceptions.Network;
using DranoRio.Utils.Exceptions.Offline;
using MvvmCross.Commands;
using MvvmCross.Logging;
using MvvmCross.ViewModels;
using System;
using System.Linq;
using System.Threading.Tasks;
using DranoRio.Utils.Extensions;

namespace DranoRio.ViewModels.Offline
{
    public class OfflineManagerViewModel : BaseViewModel
    {
        private IOfflineStorageService OfflineStorageService { get; }
        private IMvxLog LogService { get; }
        private IOfflineService OfflineService { get; }
        private IUserDialogs DialogService { get; }

        /// <summary>
        /// These have plain private setters with no notification, so each assignment is followed by
        /// an explicit RaisePropertyChanged.
        /// </summary>
        public MvxNotifyTask CalculateOfflineDataSizeTask { get; private set; }
        public MvxNotifyTask ClearAllTask { get; private set; }
        public MvxNotifyTask RefreshTask { get; private set; }

        private long _offlineDataSize;
        public long OfflineDataSize
        {
            get => _offlineDataSize;
            set => SetProperty(ref _offlineDataSize, value, nameof(OfflineDataSize));
        }

        private MvxObservableCollection<OfflineManagerItem> _itemSource;
        public MvxObservableCollection<OfflineManagerItem> ItemSource
        {
            get => _itemSource;
            // Every item in the incoming collection gets a fresh RemoveCommand before it is
            // stored, including items carried over from the previous list. A null value is stored
            // without wiring.
            set
            {
                // Set commands after collection has been loaded
                value?.ForEach(i => i.RemoveCommand = new MvxAsyncCommand(() => RemoveActionAsync(i)));
                SetProperty(ref _itemSource, value, nameof(ItemSource));
            }
        }

        public OfflineManagerViewModel(IOfflineStorageService offlineStorageService, IOfflineService offlineService,
            IUserDialogs dialogService, IMvxLog logService)
        {
            DialogService = dialogService;
            OfflineService = offlineService;
            OfflineStorageService = offlineStorageService;
            LogService = logService;
        }

        /// <summary>
        /// The base initialization and the first refresh run concurrently.
        /// </summary>
        public override Task Initialize() =>
            Task.WhenAll(
                base.Initialize(),
                RefreshAsync()
            );

        /// <summary>
        /// Refreshing is allowed only when no refresh has been created yet or the last one has
        /// completed.
        /// </summary>
        public IMvxCommand RefreshCommand => new MvxAsyncCommand(RefreshAsync,
            () => RefreshTask == null || RefreshTask.IsCompleted);

        /// <summary>
        /// Executes only for a non-null item.
        /// </summary>
        public IMvxCommand RefreshItemCommand =>
            new MvxAsyncCommand<OfflineManagerItem>(async item =>
                {
                    // Check if we can download
                    if (Xamarin.Essentials.Connectivity.NetworkAccess == Xamarin.Essentials.NetworkAccess.Internet && !Xamarin.Essentials.Connectivity.ConnectionProfiles.Contains(Xamarin.Essentials.ConnectionProfile.WiFi))
                    {
                        // The user is asked only when the internet is reached without a WiFi
                        // profile, and declining stops the update. With no internet access at all,
                        // the prompt is skipped.
                        if (!await DialogService.ConfirmAsync(new ConfirmConfig
                        {
                            Message = "NoWifiMessage".Localize(nameof(OfflineDataViewModel)),
                            OkText = "ActionYes".Localize(),
                            CancelText = "ActionNo".Localize(),
                            Title = "NoWifiTitle".Localize(nameof(OfflineDataViewModel))
                        }))
                        {
                            return;
                        }
                    }

                    try
                    {
                        // Reported fractions are scaled to percent, so 0.25 shows as 25.
                        var progress = new Progress<float>(percent => item.Downloadprogress = percent * 100);

                        item.IsDownloading = true;
                        // The source is kept on the item so that ViewDisappearing can cancel this
                        // download.
                        item.CancellationTokenSource = new System.Threading.CancellationTokenSource();

                        // Do the update
                        if (await OfflineStorageService.UpdateAsync(item.WalkUid, item.Translation.Locale, progress,
                            item.CancellationTokenSource.Token))
                        {
                            // A true result means the update was applied, so the flag is cleared
                            // and the item's size is measured again. False means nothing was
                            // updated.
                            item.IsUpdateAvailable = false;
                            item.Size = await OfflineStorageService.CalculateSizeAsync(item.WalkUid, item.Translation.Locale);

                            NotificationService.Show("UpdateSuccessInfo".Localize(nameof(OfflineDataViewModel)));

                            // We have to refresh every offline item to check whether any updates are available for them as well
                            await RefreshAsync();
                        }
                        else
                        {
                            NotificationService.Show("NoUpdateInfo".Localize(nameof(OfflineDataViewModel)));
                        }
                    }
                    catch (OfflineStoreException e)
                    {
                        LogService.ErrorException("Unable to store offline version", e);

                        // The check compares the exact type, so only a plain ArgumentNullException
                        // inside the store error gives the "not available" notice. Any other cause
                        // gives the general download error.
                        if (e.InnerException?.GetType() == typeof(ArgumentNullException))
                        {
                            NotificationService.Show("NotAvailableError".Localize(nameof(OfflineDataViewModel)));
                        }
                        else
                        {
                            NotificationService.Show("DownloadError".Localize(nameof(OfflineDataViewModel)));
                        }
                    }
                    catch (NetworkException)
                    {
                        // The update check of a walk not flagged yet needs the network.
                        ShowNetworkWarning();
                    }
                    finally
                    {
                        // ViewDisappearing may already have disposed and cleared the source, hence
                        // the null-conditional dispose.
                        item.IsDownloading = false;
                        item.CancellationTokenSource?.Dispose();
                        item.CancellationTokenSource = null;
                    }
                }
                , item => item != null);

        public IMvxAsyncCommand ClearAllCommand => new MvxAsyncCommand(async () =>
            {
                // Declining the confirmation leaves all data in place.
                if (!await DialogService.ConfirmAsync(new ConfirmConfig
                {
                    Message = "AskRemoveAllMessage".Localize(nameof(OfflineManagerViewModel)),
                    OkText = "ActionYes".Localize(),
                    CancelText = "ActionNo".Localize(),
                    Title = "AskRemoveAllTitle".Localize(nameof(OfflineManagerViewModel))
                }))
                {
                    return;
                }

                // Remove all offline data
                ClearAllTask = MvxNotifyTask.Create(async () => await ClearAll());

                // The assignment alone does not notify, so the view learns of the new task only
                // through this call.
                await RaisePropertyChanged(() => ClearAllTask);
            },
            () => ClearAllTask == null || ClearAllTask.IsCompleted);

        private async Task ClearAll()
        {
            // The store is emptied first, so the refresh that follows reads an empty list and a
            // zeroed total.
            await OfflineStorageService.RemoveAllAsync();
            await RefreshAsync();
        }

        /// <summary>
        /// The returned task awaits only the property notification, not the loading itself. Callers
        /// such as Initialize and ClearAll can therefore finish before the list is loaded, and
        /// errors raised during loading stay with RefreshTask.
        /// </summary>
        public async Task RefreshAsync()
        {
            // Refresh Offline Items
            RefreshTask = MvxNotifyTask.Create(async () =>
            {
                // When merging, a new entry for walk 7 in locale "de" is swapped for the existing
                // item with the same walk and locale if that item is downloading. Its progress and
                // token source therefore survive the rebuild.
                var result = await OfflineService.LoadAll();

                // Set value to refresh from DB immediately. An item still updating is kept, so its
                // download goes on showing in the list and leaving the view still cancels it.
                ItemSource = new MvxObservableCollection<OfflineManagerItem>(result.Select(i => ItemSource?.FirstOrDefault(o =>
                    o.IsDownloading && o.WalkUid == i.WalkUid && o.Translation.Locale == i.Translation.Locale) ?? i));

                // Calculate total offline data size
                await RefreshOfflineDataSizeAsync();

                // Refresh size
                await Task.WhenAll(ItemSource.Select(async i => i.Size = await OfflineStorageService.CalculateSizeAsync(i.WalkUid, i.Translation.Locale)));
            });
            // RefreshTask has a plain private setter that does not notify, so the view learns of
            // the new task only through this call.
            await RaisePropertyChanged(() => RefreshTask);
        }

        private async Task RefreshOfflineDataSizeAsync()
        {
            // Refresh offline data size
            CalculateOfflineDataSizeTask = MvxNotifyTask.Create(async () =>
            {
                // With no arguments, the call measures all stored data rather than a single walk.
                OfflineDataSize = await OfflineStorageService.CalculateSizeAsync();
            });
            await RaisePropertyChanged(() => CalculateOfflineDataSizeTask);
        }

        /// <summary>
        /// The item is removed from storage and then dropped from the list without a full reload.
        /// Only the total is recalculated afterwards, and the other items' sizes stay as they were.
        /// </summary>
        protected async Task RemoveActionAsync(OfflineManagerItem item)
        {
            // Ask user to verify deletion
            if (!await DialogService.ConfirmAsync(new ConfirmConfig
            {
                Message = "AskRemoveMessageSpecific".Localize(nameof(OfflineDataViewModel), string.Empty,
                    item.Translation.Title, item.Translation.Locale.Localize("Language")),
                OkText = "ActionYes".Localize(),
                CancelText = "ActionNo".Localize(),
                Title = "AskRemoveTitle".Localize(nameof(OfflineDataViewModel))
            }))
            {
                return;
            }

            // Storage is removed before the list entry, so a failure here leaves the item visible.
            await OfflineStorageService.RemoveAsync(item.WalkUid, item.Translation.Locale);

            ItemSource.Remove(item);

            // Refresh total offline data size
            await RefreshOfflineDataSizeAsync();
        }

        // Cancel downloads, if user leaves the view
        public override void ViewDisappearing()
        {
            base.ViewDisappearing();

            // Cancel comes before Dispose because a disposed source throws on Cancel. Clearing the
            // reference lets the download's finally block skip its own dispose.
            ItemSource?.ForEach(i =>
            {
                i.CancellationTokenSource?.Cancel();
                i.CancellationTokenSource?.Dispose();
                i.CancellationTokenSource = null;
            });
        }
    }
}
