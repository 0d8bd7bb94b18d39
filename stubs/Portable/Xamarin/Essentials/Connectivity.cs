// Stands in for Xamarin.Essentials' Connectivity: the network counts as reachable; the profiles are
// this machine's active interfaces.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;

namespace Xamarin.Essentials
{
    public static class Connectivity
    {
        public static NetworkAccess NetworkAccess => NetworkAccess.Internet;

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

        /// <summary>
        /// The machine's connectivity is taken as constant, so the event never fires.
        /// </summary>
        public static event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;
    }
}
