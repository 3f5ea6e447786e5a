// Stand-in for Xamarin.Essentials Launcher, Browser, Map, Connectivity and the device facts: a fixed Android phone that prints what it opens.
using System;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Launcher
    {
        public static Task OpenAsync(Uri uri) => Phone.Open(uri.ToString());

        public static Task OpenAsync(OpenFileRequest request) => Phone.Open(request.File.FullPath);
    }

    public class OpenFileRequest
    {
        public ReadOnlyFile File { get; set; }
    }

    public class ReadOnlyFile
    {
        public ReadOnlyFile(string fullPath) => FullPath = fullPath;

        public string FullPath { get; }
    }

    public enum BrowserLaunchMode { SystemPreferred, External }

    public static class Browser
    {
        public static Task OpenAsync(string uri, BrowserLaunchMode launchMode) => Phone.Open(uri);
    }

    public enum NavigationMode { None, Driving }

    public class MapLaunchOptions
    {
        public string Name { get; set; }

        public NavigationMode NavigationMode { get; set; }
    }

    public static class Map
    {
        public static Task OpenAsync(double latitude, double longitude, MapLaunchOptions options) =>
            Phone.Open(string.Format(CultureInfo.InvariantCulture, "geo:{0},{1}?q={2} ({3})", latitude, longitude, Uri.EscapeDataString(options.Name ?? ""), options.NavigationMode));
    }

    static class Phone
    {
        /// <summary>
        /// Unlike Xamarin.Essentials, which hands the target to another app, every open in this
        /// stub only writes it to the console and completes at once.
        /// </summary>
        public static Task Open(string target)
        {
            Console.WriteLine("[phone] open " + target);
            return Task.CompletedTask;
        }
    }

    public enum NetworkAccess { None, Internet }

    public static class Connectivity
    {
        // The same state as the Plugin.Connectivity stand-in, which stubs/Phone's `net` command switches.
        public static NetworkAccess NetworkAccess => File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".cytarex", "offline"))
            ? NetworkAccess.None : NetworkAccess.Internet;
    }

    public sealed class DevicePlatform
    {
        public static readonly DevicePlatform Android = new DevicePlatform();
        public static readonly DevicePlatform iOS = new DevicePlatform();
    }

    public static class DeviceInfo
    {
        /// <summary>
        /// These are fixed values, while Xamarin.Essentials reports the running device.
        /// </summary>
        public static DevicePlatform Platform => DevicePlatform.Android;

        public static string Manufacturer => "samsung";

        public static string Name => "Galaxy A52";
    }

    public struct DisplayInfo
    {
        public DisplayInfo(double height, double density)
        {
            Height = height;
            Density = density;
        }

        public double Height { get; }

        public double Density { get; }
    }

    public static class DeviceDisplay
    {
        /// <summary>
        /// This always gives a display 2400 pixels high at density 2.625, where Xamarin.Essentials
        /// measures the real screen.
        /// </summary>
        public static DisplayInfo MainDisplayInfo => new DisplayInfo(2400, 2.625);
    }

    public enum AppTheme { Light, Dark }

    public static class AppInfo
    {
        public static AppTheme RequestedTheme => AppTheme.Light;
        public static string VersionString => "6.1.10";
    }

    public static class VersionTracking
    {
        public static string CurrentBuild => "1";

        public static bool IsFirstLaunchForCurrentVersion { get; } = Track();

        static bool Track()
        {
            var first = Preferences.Get("VersionTracking.LastBuild", null) != CurrentBuild;
            Preferences.Set("VersionTracking.LastBuild", CurrentBuild);
            return first;
        }
    }
}
