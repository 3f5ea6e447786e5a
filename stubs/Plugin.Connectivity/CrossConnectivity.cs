// Stand-in for Plugin.Connectivity (not served): the phone is connected unless ~/.cytarex/offline exists; the phone's `net` command switches it.
using System;
using System.IO;

namespace Plugin.Connectivity
{
    public sealed class CrossConnectivity
    {
        static string Offline => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".cytarex", "offline");

        public static CrossConnectivity Current { get; } = new CrossConnectivity();

        public bool IsConnected => !File.Exists(Offline);

        public event EventHandler<Abstractions.ConnectivityChangedEventArgs> ConnectivityChanged;

        // The phone loses or regains its connection; the program hears of a change as on a device.
        public void SetConnected(bool connected)
        {
            if (connected == IsConnected) return;
            if (connected) File.Delete(Offline);
            else
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Offline));
                File.WriteAllText(Offline, "");
            }
            ConnectivityChanged?.Invoke(this, new Abstractions.ConnectivityChangedEventArgs { IsConnected = connected });
        }
    }
}

namespace Plugin.Connectivity.Abstractions
{
    public class ConnectivityChangedEventArgs : EventArgs
    {
        public bool IsConnected { get; set; }
    }
}
