/*
 * Lets the user choose a branding. One command opens the branding list and scan screens together,
 * and this view model listens on the messenger for ApplyBrandingMessage. An already stored
 * branding closes the view model at once, with the message's Extract as its MetaResult. Any other
 * branding is first stored through BrandingService, and the view model closes only if that
 * succeeds. The subscription token is kept for the life of the view model and disposed when the
 * view finishes, which also cancels a pending CloseCompletionSource.
 */
using FenbeFen.Plugin.Matomo.Utilities.Attributes;
using FenbeFen.Plugin.Notifications.Enums;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using DranoRio.Framework.Messages;
using DranoRio.Framework.Navigation.Parameters;
using DranoRio.Framework.Navigation.Results;
using DranoRio.Utils.Exceptions.Network;
using DranoRio.Utils.Extensions;
using System.Threading.Tasks;
using System.Collections.Generic;
using DranoRio.Enumeration;

namespace DranoRio.ViewModels.Branding
{
    [Tracking("Brandingauswahl", "/branding")]
    public class BrandingViewModel : BaseViewModel, IMvxViewModelResult<MetaResult>
    {
        /// <summary>
        /// Back navigation is enabled only once some branding has been stored.
        /// </summary>
        public bool IsBackEnabled => BrandingService.HasStoredBranding;

        private MvxSubscriptionToken ApplyBrandingToken { get; }

        public BrandingViewModel(IMvxMessenger messenger)
        {
            // The token is kept in a property because MvvmCross messenger subscriptions are weak
            // by default and end once their token is collected.
            ApplyBrandingToken = messenger.Subscribe<ApplyBrandingMessage>(ApplyBranding);
        }

        public IMvxAsyncCommand ShowInitialViewModelsCommand => new MvxAsyncCommand(ShowInitialViewModels);

        private async Task ShowInitialViewModels()
        {
            // Both navigations start before either is awaited, so the two screens open side by
            // side, and the command finishes only when both have returned.
            await Task.WhenAll(new List<Task>
            {
                NavigationService.Navigate<Search.BrandingListViewModel>(),
                NavigationService.Navigate<Search.BrandingScanViewModel>()
            });
        }

        private async void ApplyBranding(ApplyBrandingMessage m)
        {
            // Messages that arrive while a store is running are dropped, so a second selection
            // cannot start a parallel Store or a second Close.
            if (IsBusy) return;

            if (m.AlreadyStored)
            {
                await NavigationService.Close(this, m.Extract);
                return;
            }
            else
            {
                // IsBusy is set before the first await so that the guard above already applies
                // while Store runs.
                IsBusy = true;

                bool success = false;

                try
                {
                    success = await BrandingService.Store(m.Branding);
                }
                catch (NetworkException)
                {
                    // A NetworkException leaves success false, so the user sees the network
                    // warning and then also the store-failed notification below.
                    ShowNetworkWarning();
                }

                IsBusy = false;

                if (success)
                {
                    if (m.Extract != null)
                    {
                        // The conflict flag is cleared only after a successful store and only when
                        // an Extract exists; a null Extract is passed to Close as the result
                        // unchanged.
                        m.Extract.Parameters.HasBrandingConflict = false;
                    }

                    await NavigationService.Close(this, m.Extract);
                }
                else
                {
                    NotificationService.Show("StoreFailedTitle".Localize(), "StoreFailedBody".Localize(), style: Styles.Warning);
                }
            }
        }

        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            // When the view finishes, a result source that is still pending is cancelled, so a
            // caller awaiting this view model's MetaResult is not left waiting when no Close
            // happened.
            if (viewFinishing && CloseCompletionSource != null && !CloseCompletionSource.Task.IsCompleted && !CloseCompletionSource.Task.IsFaulted)
                CloseCompletionSource?.TrySetCanceled();
            if (viewFinishing)
            {
                // The subscription is released only when the view is really finishing, so a view
                // that is only recreated keeps receiving messages.
                ApplyBrandingToken?.Dispose();
            }

            base.ViewDestroy(viewFinishing);
        }
    }
}
