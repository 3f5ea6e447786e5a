// Stand-in for Plugin.DeviceInfo (not served): fixed facts of an Android phone.
namespace Plugin.DeviceInfo
{
    public enum Platform { Android }

    public sealed class CrossDeviceInfo
    {
        public static CrossDeviceInfo Current { get; } = new CrossDeviceInfo();

        public string Id => "3f2a9c41e7b05d68";

        public string Model => "SM-A525F";

        public Platform Platform => Platform.Android;
    }
}
