// Stands in for MvvmCross's Location plugin watcher on a device. The device's position is the
// setting PositionKey ("latitude,longitude", invariant): it is reported on Start and each time the
// setting changes while started. With no position set, Start reports PositionUnavailable.
using System;
using System.Globalization;
using Acr.Settings;
using MvvmCross.Base;

namespace MvvmCross.Plugin.Location
{
    public class MvxSettingsLocationWatcher : IMvxLocationWatcher
    {
        public const string PositionKey = "device.location.position";

        private Action<MvxGeoLocation> _success;
        private Action<MvxLocationError> _error;

        public event EventHandler<MvxValueEventArgs<MvxLocationPermission>> OnPermissionChanged;

        public bool Started { get; private set; }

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
            if (e.Key == PositionKey)
            {
                Report();
            }
        }

        private void Report()
        {
            var parts = CrossSettings.Current.Get<string>(PositionKey)?.Split(',');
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
