/*
 * Wraps the MvvmCross location watcher with permission handling and user-facing warnings. Start
 * stores the options, asks for permission and starts the watcher, which publishes each fix as a
 * LocationMessage. Permission changes arrive through the watcher event and through
 * RequestPermissionAsync, which feeds a synthetic Denied into the same handler. That handler
 * records the state, publishes it and shows or hides the warning notification and settings dialog.
 * On Android the watcher starts only once permission is granted, either in Start or later through
 * a user-initiated request.
 */
using System;
using System.Threading.Tasks;
using FenbeFen.Plugin.GeoLocator;
using FenbeFen.Plugin.Notifications;
using FenbeFen.Plugin.Notifications.Enums;
using FenbeFen.Plugin.SettingsDialog;
using Acr.UserDialogs;
using Xamarin.Essentials;
using DranoRio.Framework.Messages;
using DranoRio.Models.Entities.Locations;
using DranoRio.Services.Interfaces;
using DranoRio.Utils.Extensions;
using MvvmCross.Base;
using MvvmCross.Commands;
using MvvmCross.Logging;
using MvvmCross.Plugin.Location;
using MvvmCross.Plugin.Messenger;
using FenbeFen.Plugin.SettingsDialog.Enums;

namespace DranoRio.Services.Implementations
{
    public class LocationService : ILocationService
    {
        private const int NOTIFICATION_DURATION_SECONDS = 4;

        public LocationService(IMvxLocationWatcher watcher, IMvxMessenger messenger, IGeoLocator geoLocator, INotificationService notificationService, IMvxLog logService, ISettingsDialog settingsDialogService, IUserDialogs userDialogService)
        {
            Watcher = watcher;
            Messenger = messenger;
            LogService = logService;
            GeoLocator = geoLocator;
            UserDialoService = userDialogService;
            NotificationService = notificationService;
            SettingsDialogService = settingsDialogService;

            // Subscribed for the service's lifetime; no code here unsubscribes.
            Watcher.OnPermissionChanged += OnPermissionChanged;
        }
        
        /// <summary>
        /// Starts and is reset by Stop to Granted, so the state only changes on an actual
        /// permission event.
        /// </summary>
        public MvxLocationPermission CurrentPermission { get; private set; } = MvxLocationPermission.Granted;

        public bool IsRequired { get; set; }

        public MvxLocationOptions Options { get; private set; }

        protected IMvxLocationWatcher Watcher { get; }
        
        protected IMvxMessenger Messenger { get; }

        protected INotificationService NotificationService { get; }

        protected IGeoLocator GeoLocator { get; }

        protected ISettingsDialog SettingsDialogService { get; }

        protected IUserDialogs UserDialoService { get; }

        protected IMvxLog LogService { get; }
        
        /// <summary>
        /// async void, so callers cannot await permission handling; repeated calls while the
        /// watcher runs are ignored.
        /// </summary>
        public async void Start(MvxLocationOptions options = null, bool isRequired = true)
        {
            if (Watcher.Started)
                return;

            options = options ?? new MvxLocationOptions();
            Options = options;
            IsRequired = isRequired;

            var isPermitted = await RequestPermissionAsync(false);

            // Only Android waits for permission; other platforms start the watcher even if the
            // request did not return Granted.
            if (DeviceInfo.Platform == DevicePlatform.Android && !isPermitted)
                return;

            Watcher.Start(Options, OnLocation, OnError);
        }

        public void Stop()
        {
            try
            {
                if (Watcher.Started)
                    Watcher.Stop();
            }
            catch (Exception e)
            {
                LogService.ErrorException("Location watcher error on STOP: {0}", e);
            }
            finally
            {
                // Runs even if stopping throws, so warnings never outlive a stop.
                HideLocationWarning();
                CurrentPermission = MvxLocationPermission.Granted;
            }
        }

        private void OnLocation(MvxGeoLocation location)
        {
            Messenger.Publish(new LocationMessage(this, Coordinate.CopyMvxCoordinate(location.Coordinates)));
        }

        private void OnError(MvxLocationError error)
        {
            LogService.Error("Location watcher error on receiving: {0}", error.Code);
        }

        private async void OnPermissionChanged(object sender, MvxValueEventArgs<MvxLocationPermission> e)
        {
            // Also invoked directly by RequestPermissionAsync with Denied to reuse this warning
            // path.
            CurrentPermission = e.Value;

            Messenger.Publish(new LocationAuthorizationChangedMessage(this, CurrentPermission));

            if (e.Value == MvxLocationPermission.Unknown)
            {
                // Unknown triggers a non-user request, which may show the rationale dialog.
                await RequestPermissionAsync(false);
            }
            else if (e.Value == MvxLocationPermission.Denied)
            {
                ShowLocationWarning();
            }
            else
            {
                HideLocationWarning();
            }
        }

        public void ShowLocationWarning()
        {
            // The timed notification appears only when location is required; the settings dialog
            // below is shown either way.
            if (IsRequired)
                NotificationService.Show("DisabledTitle".Localize(source: nameof(LocationService)), "DisabledBody".Localize(source: nameof(LocationService)), Styles.Warning, Service.LOCATION, true, NOTIFICATION_DURATION_SECONDS);
            // With device location on, the problem is the app permission, so the dialog links to
            // app settings; otherwise it links to location settings.
            if (GeoLocator.IsServiceEnabled)
                SettingsDialogService.Show("SettingsDialogTitle".Localize(source: nameof(LocationService)), "SettingsDialogBody".Localize(source: nameof(LocationService)), SettingActionUrls.App);
            else
                SettingsDialogService.Show("SettingsDialogTitle".Localize(source: nameof(LocationService)), "SettingsDialogDisabledBody".Localize(source: nameof(LocationService)), SettingActionUrls.Location);
        }

        public void HideLocationWarning()
        {
            SettingsDialogService.Dismiss();
            NotificationService.Dismiss(Service.LOCATION);
        }

        /// <summary>
        /// Each read builds a new command; its requests count as user-initiated, which skips the
        /// rationale dialog and can start the watcher on Android.
        /// </summary>
        public IMvxAsyncCommand RequestPermissionCommand => new MvxAsyncCommand(async () => { await RequestPermissionAsync(true); });

        public async Task<bool> RequestPermissionAsync(bool isRequestFromUser = false)
        {
            try
            {
                var status = await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>();

                if (status != PermissionStatus.Granted)
                {
                    // The rationale confirm appears only for automatic requests; declining is
                    // treated as Denied and no system prompt is shown.
                    if (Permissions.ShouldShowRationale<Permissions.LocationWhenInUse>() && !isRequestFromUser)
                    {
                        var config = new ConfirmConfig
                        {
                            Message = "RationaleBody".Localize(source: nameof(LocationService)),
                            OkText = "RationaleOk".Localize(source: nameof(LocationService)),
                            CancelText = "Cancel".Localize(),
                            Title = "SettingsDialogTitle".Localize(source: nameof(LocationService))
                        };

                        if (!await UserDialoService.ConfirmAsync(config))
                        {
                            OnPermissionChanged(this, new MvxValueEventArgs<MvxLocationPermission>(MvxLocationPermission.Denied));
                            return false;
                        }
                    }

                    status = await RequestPermissionAsync_Fixed();
                }

                if (DeviceInfo.Platform == DevicePlatform.Android)
                {
                    // An automatic denial before the watcher runs shows the warning; a
                    // user-granted permission starts the watcher with the stored Options.
                    if (status == PermissionStatus.Denied && !isRequestFromUser && !Watcher.Started)
                    {
                        OnPermissionChanged(this, new MvxValueEventArgs<MvxLocationPermission>(MvxLocationPermission.Denied));
                    }
                    else if (status == PermissionStatus.Granted && isRequestFromUser && !Watcher.Started)
                    {
                        Watcher.Start(Options, OnLocation, OnError);
                    }
                }

                // Permission alone is not enough when device location is off, so user requests get
                // the settings warning too.
                if (status == PermissionStatus.Granted && !GeoLocator.IsServiceEnabled && isRequestFromUser)
                {
                    ShowLocationWarning();
                }

                return status == PermissionStatus.Granted;
            }
            catch (Exception e)
            {
                // Any failure is logged and reported as not permitted.
                LogService.ErrorException("Location-Permssion catched an error", e);
                return false;
            }
        }

        private async Task<PermissionStatus> RequestPermissionAsync_Fixed()
        {
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                // The request is deliberately not awaited; the loop below waits for a non-Unknown
                // status instead.
                var _ = Permissions.RequestAsync<Permissions.LocationWhenInUse>(); // iOS fix for Permissions.RequestAsync<Permissions.LocationWhenInUse>();
                PermissionStatus status;
                // Polls every 50 ms and returns the first status that is not Unknown, with no time
                // limit.
                while ((status = await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>()) == PermissionStatus.Unknown)
                {
                    await Task.Delay(50);
                }

                return status;
            }

            return await Permissions.RequestAsync<Permissions.LocationWhenInUse>();
        }
    }
}
