/*
 * One device record: an int ID, user name, device ID and name, and LastLoginDate kept as a string.
 */
namespace CytaRex.Models.Common
{
    public class Devices
    {
        public int ID { get; set; }
        public string UserName { get; set; }
        public string DeviceID { get; set; }
        public string DeviceName { get; set; }
        public string LastLoginDate { get; set; }
    }
}
