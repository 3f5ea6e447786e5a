/*
 * Holds version, Message and priority, all as strings.
 */
namespace CytaRex.Models.Public
{
    public class CytaRex_Version
    {
        public string version { get; set; }
        public string Message { get; set; }
        public string priority { get; set; }
    }
}
