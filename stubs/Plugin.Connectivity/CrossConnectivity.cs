// Stand-in for Xam.Plugin.Connectivity (not served here): answers from this machine's real network
// state instead of the phone's.
using System.Net.NetworkInformation;

namespace Plugin.Connectivity
{
    public static class CrossConnectivity
    {
        public static Connectivity Current { get; } = new Connectivity();
    }

    public class Connectivity
    {
        /// <summary>True while a network interface other than loopback is up.</summary>
        public bool IsConnected => NetworkInterface.GetIsNetworkAvailable();
    }
}
