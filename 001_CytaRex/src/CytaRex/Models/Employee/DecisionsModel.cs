/*
 * Internal model of four strings: g_no, g_date, g_title and g_Serial.
 */
namespace CytaRex.Models.Employee
{
     internal class DecisionsModel
    {
        public string g_no { get; set; }
        public string g_date { get; set; }
        public string g_title { get; set; }
        public string g_Serial { get; set; }
    }
}
