// Stands in for MvvmCross's Location plugin watcher contract.
using System;
using MvvmCross.Base;

namespace MvvmCross.Plugin.Location
{
    /// <summary>
    /// Location watching contract: Start registers callbacks for positions and errors, and Stop
    /// ends the reports.
    /// </summary>
    public interface IMvxLocationWatcher
    {
        event EventHandler<MvxValueEventArgs<MvxLocationPermission>> OnPermissionChanged;

        bool Started { get; }

        void Start(MvxLocationOptions options, Action<MvxGeoLocation> success, Action<MvxLocationError> error);

        void Stop();
    }
}
