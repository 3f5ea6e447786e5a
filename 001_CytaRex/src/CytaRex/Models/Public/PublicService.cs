/*
 * Pairs a service name with an icon, both strings.
 */
namespace CytaRex.Models.Public
{

    public class PublicService
    {
        public string serviceName { get; set; }
        public string serviceIcon { get; set; }
    }

}
