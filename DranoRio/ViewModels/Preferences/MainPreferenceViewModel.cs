/*
 * Backs the main preferences screen. It shows the total offline data size and the app version, and
 * offers navigation to settings, branding selection and the offline manager. The constructor
 * subscribes to branding change messages, which replace Branding, and the subscription is ended
 * when the view finishes. Initialize starts the size calculation inside an MvxNotifyTask, so the
 * view can bind to its progress.
 */
using System;
using System.Threading.Tasks;
using DranoRio.Enumeration;
using DranoRio.Enumeration.Extensions;
using DranoRio.Framework.Messages;
using DranoRio.Models.Entities.UI;
using DranoRio.Services.Interfaces.Offline;
using DranoRio.Utils.Extensions;
using DranoRio.ViewModels.Branding;
using DranoRio.ViewModels.Offline;
using DranoRio.ViewModels.Preferences.Fragments;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace DranoRio.ViewModels.Preferences
{
    public class MainPreferenceViewModel : BaseViewModel
    {
        private long _offlineDataSize;

        /// <summary>
        /// Holding this token keeps the messenger subscription active until ViewDestroy disposes
        /// it.
        /// </summary>
        MvxSubscriptionToken BrandingChangedToken { get; }

        protected IOfflineStorageService OfflineStorageService { get; }

        public MvxNotifyTask CalculateOfflineDataSizeTask { get; private set; }

        public string AppVersion => Xamarin.Essentials.AppInfo.VersionString;
        
        public long OfflineDataSize
        {
            get => _offlineDataSize;
            set => SetProperty(ref _offlineDataSize, value);
        }
     
        public MainPreferenceViewModel(IMvxMessenger messenger, IOfflineStorageService offlineStorageService)
        {
            BrandingChangedToken = messenger.Subscribe<BrandingChangedMessage>(this.BrandingChanged);

            OfflineStorageService = offlineStorageService;
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // MvxNotifyTask.Create starts the calculation and captures its outcome for binding.
            // Initialize therefore does not wait for the size.
            CalculateOfflineDataSizeTask = MvxNotifyTask.Create(CalculateOfflineDataSize);
            // The property's private setter raises no notification, so the change is announced
            // here by hand.
            await RaisePropertyChanged(() => CalculateOfflineDataSizeTask);            
        }

        private async Task CalculateOfflineDataSize()
        {
            // This uses the parameterless size overload, unlike the per-walk, per-locale calls in
            // OfflineDataViewModel.
            OfflineDataSize = await OfflineStorageService.CalculateSizeAsync();
        }


        public void BrandingChanged(BrandingChangedMessage m)
        {
            this.Branding = m.Branding;
        }

        public IMvxAsyncCommand ShowInitialSettingsCommand => new MvxAsyncCommand(async () => await NavigationService.Navigate<PreferenceViewModel>());

        public IMvxAsyncCommand ShowBrandingSelectionCommand => new MvxAsyncCommand(async () => await NavigationService.Navigate<BrandingViewModel>());

        public IMvxAsyncCommand ShowOfflineManagerCommand => new MvxAsyncCommand(async () => await NavigationService.Navigate<OfflineManagerViewModel>());

        public override void ViewDestroy(bool viewFinishing = true)
        {
            // The subscription is disposed only when the view is finishing. If the view is
            // destroyed without finishing, branding updates keep arriving.
            if (viewFinishing) {
                BrandingChangedToken?.Dispose();       
            }
           
            base.ViewDestroy(viewFinishing);
        }
    }
}
