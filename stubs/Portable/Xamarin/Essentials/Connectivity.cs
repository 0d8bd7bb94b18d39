// Stands in for Xamarin.Essentials' Connectivity: the network counts as reachable until the device's
// state is switched (tests switch it off and on); the profiles are this machine's active interfaces.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;

namespace Xamarin.Essentials
{
    public static class Connectivity
    {
        private static NetworkAccess _networkAccess = NetworkAccess.Internet;

        /// <summary>
        /// Setting it stands for the device going off or on line: a change raises ConnectivityChanged.
        /// </summary>
        public static NetworkAccess NetworkAccess
        {
            get => _networkAccess;
            set
            {
                if (_networkAccess == value)
                {
                    return;
                }
                _networkAccess = value;
                ConnectivityChanged?.Invoke(null, new ConnectivityChangedEventArgs(value, ConnectionProfiles));
            }
        }

        public static IEnumerable<ConnectionProfile> ConnectionProfiles =>
            NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.OperationalStatus == OperationalStatus.Up)
                .Select(n => n.NetworkInterfaceType switch
                {
                    NetworkInterfaceType.Wireless80211 => ConnectionProfile.WiFi,
                    NetworkInterfaceType.Ethernet => ConnectionProfile.Ethernet,
                    _ => ConnectionProfile.Unknown
                })
                .Distinct()
                .ToList();

        public static event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;
    }
}
