// Stand-in for Plugin.Connectivity (not served): the phone is connected and its connection does not change.
using System;

namespace Plugin.Connectivity
{
    public sealed class CrossConnectivity
    {
        public static CrossConnectivity Current { get; } = new CrossConnectivity();

        public bool IsConnected => true;

        public event EventHandler<Abstractions.ConnectivityChangedEventArgs> ConnectivityChanged;
    }
}

namespace Plugin.Connectivity.Abstractions
{
    public class ConnectivityChangedEventArgs : EventArgs
    {
        public bool IsConnected { get; set; }
    }
}
