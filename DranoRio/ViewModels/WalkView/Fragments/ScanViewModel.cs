/*
 * Turns a scanned meta value into an action for the walk in progress. ProcessMetaCommand wraps
 * ProcessMetaValue in a notify task, and it only runs for a non-empty value while no earlier task
 * is still running. ProcessMetaValue resolves the value through MetaService. It then rejects
 * branding codes and codes for the walk already running, jumps to a scanned station of this walk,
 * and rejects a branding conflict from another author. Anything else goes to a preview, which may
 * publish a request to switch walks. Expected exceptions become notifications, a trace log or a
 * network warning, and the method returns false.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using DranoRio.Framework.Messages;
using DranoRio.Enumeration;
using DranoRio.Framework.Navigation.Parameters;
using DranoRio.Services.Interfaces;
using DranoRio.Utils.Exceptions.Network;
using DranoRio.Utils.Extensions;
using MvvmCross.Commands;
using MvvmCross.Logging;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Acr.UserDialogs;
using FenbeFen.Plugin.Notifications.Enums;
using PreviewType = DranoRio.Enumeration.Enums.PreviewType;
using WalkFragmentViews = DranoRio.Enumeration.Types.WalkFragmentViews;

namespace DranoRio.ViewModels.WalkView.Fragments
{
    public class ScanViewModel : BaseWalkViewModel
    {
        /// <summary>
        ///     Gets the meta service.
        /// </summary>
        /// <value>The meta service.</value>
        protected IMetaService MetaService { get; }

        /// <summary>
        ///     Gets the log service.
        /// </summary>
        /// <value>The log service.</value>
        protected IMvxLog LogService { get; }

        /// <summary>
        ///     Gets the preview service.
        /// </summary>
        /// <value>The preview service.</value>
        protected IPreviewService PreviewService { get; }

        public ScanViewModel(IMvxMessenger messenger, IMetaService metaService, IMvxLog logService, IPreviewService previewService) : base(messenger)
        {
            IsNetworkRequired = true;

            MetaService = metaService;
            LogService = logService;
            PreviewService = previewService;
        }

        #region Methods

        /// <summary>
        /// Returns true only when the scan was acted on (a station jump or a shown preview), and
        /// false for every rejection or handled exception.
        /// </summary>
        public virtual async Task<bool> ProcessMetaValue(string metaValue)
        {
            try
            {
                var result = await MetaService.Extract(metaValue);

                if (result.Type == PreviewType.BRANDING)
                {
                    NotificationService.Show("DisabledTypeTitle".Localize("", "ScanViewModel"), "DisabledBrandingType".Localize("", "ScanViewModel"), Styles.Error);

                    // Rejections call AddTimeout on the scanned value before returning. A repeat
                    // scan that ends in InvalidOperationException is only traced as being in
                    // timeout, so the user sees no second notification.
                    MetaService.AddTimeout(metaValue, TimeSpan.FromSeconds(30));

                    return false;
                }

                // Only a scan of the running walk is rejected here; a different walk falls through
                // to the branding check and the preview.
                if (result.Type == PreviewType.WALK && result.Parameters.Walk.Uid == Walk.Uid)
                {
                    NotificationService.Show("WalkAlreadyStartedTitle".Localize("", "ScanViewModel"), "WalkAlreadyStartedBody".Localize("", "ScanViewModel"), Styles.Error);

                    MetaService.AddTimeout(metaValue, TimeSpan.FromSeconds(30));

                    return false;
                }

                // A station of another walk is not handled here and falls through to the preview
                // path below.
                if (result.Type == PreviewType.STATION && result.Parameters.Walk.Uid == Walk.Uid)
                {
                    Vibration.Vibrate();

                    // Switches the destination directly through the inherited handler instead of
                    // publishing the message, and opens the target station view.
                    OnDestinationChangeRequest(new WalkDestinationChangeRequestMessage(this, result.Parameters.Station, WalkFragmentViews.VIEW_TARGET_STATION));

                    return true;
                }

                // A branding conflict is accepted when the branding profile belongs to the current
                // walk's author; otherwise it is rejected with a shorter 15-second timeout.
                if(result.Parameters.HasBrandingConflict && result.Parameters.Branding.Profile.Uid != Walk.Author.Uid)
                {
                    NotificationService.Show("DisabledBrandingChangeTitle".Localize("", "ScanViewModel"), "DisabledBrandingChange".Localize("", "ScanViewModel"), Styles.Error);

                    MetaService.AddTimeout(metaValue, TimeSpan.FromSeconds(15));

                    return false;
                }

                // A walk change is published only when the preview returns parameters. The method
                // still returns true when it returns null, because the preview itself was shown.
                WalkStartParameters parameters = await PreviewService.ShowPreview(result.Type, result.Parameters);

                if(parameters != null)
                {
                    MessengerService.Publish(new WalkChangeRequestMessage(this, parameters));
                }

                return true;
            }
            catch (NotSupportedException)
            {
                NotificationService.Show("FormatExceptionTitle".Localize("", "ScannerViewModel"), "FormatExceptionBody".Localize("", "ScannerViewModel"), Styles.Error);
            }
            catch (ArgumentException exception)
            {
                NotificationService.Show("ProcessError".Localize("", "ScannerViewModel"), exception.Message, Styles.Warning);
            }
            catch (InvalidOperationException)
            {
                LogService.Trace($"The scanned metavalue {metaValue} is currently in timeout");
            }
            catch (NetworkException)
            {
                ShowNetworkWarning(0);
            }

            // Reached only after one of the handled exceptions; any other exception propagates
            // into the notify task.
            return false;
        }

        #endregion

        #region Observables

        /// <summary>
        ///     Gets the process meta task.
        /// </summary>
        /// <value>The process meta task.</value>
        public MvxNotifyTask<bool> ProcessMetaTask { get; private set; }

        #endregion

        #region Commands

        /// <summary>
        ///     Processes the meta command.
        /// </summary>
        /// <value>The process meta command.</value>
        public IMvxAsyncCommand<string> ProcessMetaCommand
        {
            get
            {
                // The can-execute check blocks a new scan while the previous task is incomplete,
                // so the same code cannot be processed twice at once.
                return new MvxAsyncCommand<string>(async (metaValue) =>
                {
                    ProcessMetaTask =
                        MvxNotifyTask.Create(() => ProcessMetaValue(metaValue));
                    // The task is replaced before the change is raised, so bindings observe the
                    // new task's progress and result.
                    await RaisePropertyChanged(() => ProcessMetaTask);
                }, (metaValue) => !string.IsNullOrEmpty(metaValue) && (ProcessMetaTask == null || ProcessMetaTask.IsCompleted));
            }
        }

        #endregion

        protected override void TrackView()
        {
            AnalyticsService.TrackPage(
                "QRScanner",
                $"/walks/{Walk.Slug}/{Walk.Translation.Locale}/qrscanner");
        }
    }
}
