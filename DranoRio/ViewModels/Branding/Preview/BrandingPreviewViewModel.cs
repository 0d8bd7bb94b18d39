/*
 * Shows the branding handed in by Prepare and lets the user confirm or dismiss it. Confirm stores
 * it through BrandingService while IsBusy is set, and closes with true only when the store
 * succeeded. A failed store keeps the view open with a warning, and CloseCommand closes with
 * false.
 */
using System.Threading.Tasks;
using FenbeFen.Plugin.Notifications.Enums;
using DranoRio.Framework.Navigation.Parameters;
using DranoRio.Utils.Exceptions.Network;
using DranoRio.Utils.Extensions;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace DranoRio.ViewModels.Branding.Preview
{
    /// <summary>
    /// Shows a branding before it is applied. Closes with true only once the user confirmed and
    /// the branding is stored; closing otherwise gives false.
    /// </summary>
    public class BrandingPreviewViewModel : BaseViewModel, IMvxViewModel<BrandingPreviewParameters, bool>
    {
        public Models.Entities.Account.Branding Preview { get; private set; }

        public void Prepare(BrandingPreviewParameters parameter)
        {
            Preview = parameter.Branding;
        }

        /// <summary>
        /// The command counts as executable only while IsBusy is false, that is, not while a store
        /// is running.
        /// </summary>
        public IMvxAsyncCommand ConfirmCommand => new MvxAsyncCommand(Confirm, () => !IsBusy);

        public override IMvxAsyncCommand CloseCommand => new MvxAsyncCommand(async () => await NavigationService.Close(this, false));

        private async Task Confirm()
        {
            IsBusy = true;

            // Stays false when the store throws a NetworkException, so that path shows the network
            // warning and then the store-failed notice.
            var success = false;

            try
            {
                success = await BrandingService.Store(Preview);
            }
            catch (NetworkException)
            {
                ShowNetworkWarning();
            }
            finally
            {
                // Cleared in finally, so an exception other than NetworkException still re-enables
                // confirming before it propagates.
                IsBusy = false;
            }

            if (success)
            {
                await NavigationService.Close(this, true);
            }
            else
            {
                NotificationService.Show("StoreFailedTitle".Localize(), "StoreFailedBody".Localize(), Styles.Warning);
            }
        }

        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            // A caller still awaiting the result gets a cancellation instead of hanging.
            if (viewFinishing && CloseCompletionSource != null && !CloseCompletionSource.Task.IsCompleted)
            {
                CloseCompletionSource.TrySetCanceled();
            }

            base.ViewDestroy(viewFinishing);
        }
    }
}
