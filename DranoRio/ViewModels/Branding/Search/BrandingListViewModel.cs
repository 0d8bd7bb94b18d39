using System.Threading.Tasks;
using DranoRio.Framework.Messages;
using DranoRio.Utils.Exceptions.Network;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace DranoRio.ViewModels.Branding.Search
{
    /// <summary>
    /// List tab of the branding selection: the server's brandings behind the default one. A tap
    /// hands the branding to BrandingViewModel through an ApplyBrandingMessage.
    /// </summary>
    public class BrandingListViewModel : BaseViewModel
    {
        private MvxObservableCollection<Models.Entities.Account.Branding> _brandings = new MvxObservableCollection<Models.Entities.Account.Branding>();

        protected IMvxMessenger Messenger { get; }

        public BrandingListViewModel(IMvxMessenger messenger)
        {
            IsNetworkRequired = true;
            Messenger = messenger;
        }

        public MvxObservableCollection<Models.Entities.Account.Branding> Brandings { get => _brandings; set => SetProperty(ref _brandings, value); }

        public MvxNotifyTask LoadBrandingsTask { get; private set; }

        public override Task Initialize()
        {
            LoadBrandingsTask = MvxNotifyTask.Create(LoadBrandings);
            return base.Initialize();
        }

        public IMvxAsyncCommand RefreshCommand => new MvxAsyncCommand(LoadBrandings);

        /// <summary>
        /// The branding already in use needs no store, unless it is only the unstored default of a
        /// first launch.
        /// </summary>
        public IMvxCommand<Models.Entities.Account.Branding> SelectBrandingCommand => new MvxCommand<Models.Entities.Account.Branding>(branding =>
            Messenger.Publish(new ApplyBrandingMessage(this, branding, BrandingService.HasStoredBranding && branding.Equals(BrandingService.Current))));

        private async Task LoadBrandings()
        {
            IsBusy = true;

            try
            {
                // A failed request gives no list; the default branding is then the only choice.
                var brandings = await BrandingService.GetBrandings(includeDefault: true);
                Brandings = new MvxObservableCollection<Models.Entities.Account.Branding>(brandings ?? new System.Collections.Generic.List<Models.Entities.Account.Branding> { BrandingService.Default });
            }
            catch (NetworkException)
            {
                ShowNetworkWarning();
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
