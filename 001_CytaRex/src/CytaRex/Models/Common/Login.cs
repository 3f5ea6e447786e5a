/*
 * Holds login values as plain strings: user, userpass, userlogin, pass, device ID, name and
 * location, and AppVersion.
 */
namespace CytaRex.Models.Common
{
    public class Login
    {
        public string user { get; set; }
        public string userpass { get; set; }
        public string userlogin { get; set; }
        public string DeviceID { get; set; }
        public string DeviceName { get; set; }
        public string DeviceLocation { get; set; }
        public string pass { get; set; }
        public string AppVersion { get; set; }
    }
}
