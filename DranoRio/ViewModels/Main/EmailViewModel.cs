/*
 * Collects a message and an optional sender address, checks them, and sends them through a remote
 * service picked by the mail type passed in at navigation. Prepare stores the navigation
 * parameters in Settings, which SendCommand, TrackView and IsBrandingInformationVisible read
 * later, so Prepare or ReloadFromBundle has to run before any of them. SendCommand validates the
 * input and marks the view busy. It then calls Feedback, Support or Report, and on success closes
 * the view with the result true. On failure it shows an error notice and the view stays open.
 * Settings is written to the bundle as JSON, so a restored view gets the same parameters back.
 */
using FenbeFen.Plugin.Notifications.Enums;
using DranoRio.Enumeration.Enums;
using DranoRio.Enumeration.Extensions;
using DranoRio.Framework.Navigation.Parameters;
using DranoRio.Services.Interfaces.Remote;
using DranoRio.Utils.Exceptions.Network;
using DranoRio.Utils.Extensions;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Mail;
using System.Threading.Tasks;
using System.Windows.Input;

namespace DranoRio.ViewModels.Main
{
    public class EmailViewModel : BaseViewModel, IMvxViewModel<MailParameters, bool>
    {
        private string _message;
        private string _sender;

        public string Message
        {
            get => _message;
            set => SetProperty(ref _message, value, nameof(Message));
        }

        public string Sender
        {
            get => _sender;
            set => SetProperty(ref _sender, value, nameof(Sender));
        }

        public MailParameters Settings { get; private set; }

        /// <summary>
        /// True only when the parameters ask for branding and the current branding is not the
        /// default one.
        /// </summary>
        public bool IsBrandingInformationVisible => Settings.IsBrandingInformationVisible && !Branding.IsDefault;

        protected IRemoteService EmailService { get; private set; }

        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        public EmailViewModel(IMvxMessenger messenger, IRemoteService emailService)
        {
            IsNetworkRequired = true;
            EmailService = emailService;
        }

        public void Prepare(MailParameters request)
        {
            Settings = request;
        }

        protected bool IsValidEmail(string email)
        {
            try
            {
                var check = new MailAddress(email);
                return check.Address == email;
            }
            catch
            {
                return false;
            }
        }

        public ICommand SendCommand =>
            new MvxAsyncCommand(async () =>
            {
                // An empty message makes the command do nothing, and no notice is shown.
                if (string.IsNullOrEmpty(Message))
                {
                    return;
                }

                // The sender is optional: when it is null or empty, validation is skipped and the
                // value is sent as it is under the "email" key.
                if (!string.IsNullOrEmpty(Sender) && !IsValidEmail(Sender))
                {
                    NotificationService.Show("FailedValidationTitle".Localize(nameof(EmailViewModel)),
                        "FailedValidationBody".Localize(nameof(EmailViewModel)), Styles.Warning);
                    return;
                }

                IsBusy = true;

                try
                {
                    var success = false;

                    // All three mail types send this same dictionary.
                    var parameters = new Dictionary<string, string>
                    {
                        { "message", Message },
                        { "email", Sender }
                    };

                    // A type with no matching case leaves success false, so the error notice is
                    // shown.
                    switch (Settings.Type)
                    {
                        case RemoteMailType.FEEDBACK:
                            // Feedback needs the entries "walk" (an integer string) and
                            // "localization" in ActionParameters. A missing key throws
                            // KeyNotFoundException and a non-numeric walk throws FormatException.
                            // Only NetworkException is caught below, so these leave the command.
                            success = await EmailService.Feedback(int.Parse(Settings.ActionParameters["walk"]),
                                Settings.ActionParameters["localization"], parameters);
                            break;
                        case RemoteMailType.SUPPORT:
                            success = await EmailService.Support(parameters);
                            break;
                        case RemoteMailType.REPORT:
                            success = await EmailService.Report(int.Parse(Settings.ActionParameters["walk"]), parameters);
                            break;
                    }

                    if (success)
                    {
                        // The type's description is used as the event action, and the same
                        // description names the tracked page in TrackView.
                        AnalyticsService.TrackEvent("Email", Settings.Type.GetDescription(), "sent");

                        NotificationService.Show("SuccessTitle".Localize(nameof(EmailViewModel)),
                            "SuccessBody".Localize(nameof(EmailViewModel)), Styles.Success);

                        // Exit without adding it to backstack
                        await NavigationService.Close(this, true);
                    }
                    else
                    {
                        NotificationService.Show("ErrorTitle".Localize(nameof(EmailViewModel)),
                            "ErrorBody".Localize(nameof(EmailViewModel)), Styles.Error);
                    }
                }
                catch (NetworkException)
                {
                    // A network failure shows the warning and keeps the view open with the text
                    // intact, so the user can retry.
                    ShowNetworkWarning();
                }
                finally
                {
                    // Runs on every path, including exceptions that are not caught here, so the
                    // busy state never sticks.
                    IsBusy = false;
                }
            });

        protected override void TrackView()
        {
            // The page name and the path both come from the type's description. A description
            // "support" would track the path "/email/support".
            AnalyticsService.TrackPage(Settings.Type.GetDescription(), "/email/" + Settings.Type.GetDescription());
        }

        /// <summary>
        /// Closing here hands false back to the caller, which sets it apart from the true returned
        /// after a successful send.
        /// </summary>
        public override IMvxAsyncCommand CloseCommand => new MvxAsyncCommand(async () => { await NavigationService.Close(this, false); });

        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);
            // Settings is stored as JSON under "settings", and ReloadFromBundle reads that same
            // key back.
            bundle.Data["settings"] = JsonConvert.SerializeObject(Settings);
        }

        protected override void ReloadFromBundle(IMvxBundle state)
        {
            base.ReloadFromBundle(state);
            // Restores the parameters that Prepare set before the view was recreated.
            Settings = JsonConvert.DeserializeObject<MailParameters>(state.Data["settings"]);
        }
    }
}
