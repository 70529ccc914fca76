/*
 * Event data telling handlers whether the network is available after a status change.
 */
using System.Net.NetworkInformation;
using System.Net.Sockets;
using EventArgs = System.EventArgs;

namespace Utils
{
    public class NetworkStatusChangedArgs : EventArgs
    {
        public bool IsAvailable { get; }

        public NetworkStatusChangedArgs(bool isAvailable) => IsAvailable = isAvailable;
    }
}
