using System.Net.NetworkInformation;

namespace iDPRTSharp
{
    /// <summary>The network check made before a website opens.</summary>
    public static class Connection
    {
        /// <summary>True when a network connection is up.</summary>
        public static bool TestConnection()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }
    }
}
