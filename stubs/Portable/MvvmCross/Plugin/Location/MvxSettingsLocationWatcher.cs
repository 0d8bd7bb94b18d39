// Stands in for MvvmCross's Location plugin watcher on a device. The device's position is the
// setting PositionKey ("latitude,longitude", invariant), and its location switch the setting
// EnabledKey (on unless "false"): the position is reported on Start and each time either setting
// changes while started. With no position set, or location switched off, PositionUnavailable is
// reported instead.
using System;
using System.Globalization;
using Acr.Settings;
using MvvmCross.Base;

namespace MvvmCross.Plugin.Location
{
    public class MvxSettingsLocationWatcher : IMvxLocationWatcher
    {
        public const string PositionKey = "device.location.position";
        public const string EnabledKey = "device.location.enabled";

        private Action<MvxGeoLocation> _success;
        private Action<MvxLocationError> _error;

        public event EventHandler<MvxValueEventArgs<MvxLocationPermission>> OnPermissionChanged;

        public bool Started { get; private set; }

        public static bool IsEnabled => !string.Equals(CrossSettings.Current.Get<string>(EnabledKey), "false", StringComparison.OrdinalIgnoreCase);

        public void Start(MvxLocationOptions options, Action<MvxGeoLocation> success, Action<MvxLocationError> error)
        {
            _success = success;
            _error = error;
            Started = true;
            CrossSettings.Current.Changed += SettingChanged;
            Report();
        }

        public void Stop()
        {
            CrossSettings.Current.Changed -= SettingChanged;
            Started = false;
        }

        private void SettingChanged(object sender, SettingChangeEventArgs e)
        {
            if (e.Key == PositionKey || e.Key == EnabledKey)
            {
                Report();
            }
        }

        private void Report()
        {
            var parts = IsEnabled ? CrossSettings.Current.Get<string>(PositionKey)?.Split(',') : null;
            if (parts == null || parts.Length < 2
                || !double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var latitude)
                || !double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var longitude))
            {
                _error?.Invoke(new MvxLocationError(MvxLocationErrorCode.PositionUnavailable));
                return;
            }
            _success?.Invoke(new MvxGeoLocation
            {
                Coordinates = new MvxCoordinates { Latitude = latitude, Longitude = longitude },
                Timestamp = DateTimeOffset.Now
            });
        }
    }
}
