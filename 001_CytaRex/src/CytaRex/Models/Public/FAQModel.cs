/*
 * Data holder for one FAQ entry: site ID and name, faq_id, faq_qus and faq_anws.
 */
namespace CytaRex.Models.Public
{
    public class FAQModel
    {
        public string site_id { get; set; }
        public string Site_name { get; set; }
        public int faq_id { get; set; }
        public string faq_qus { get; set; }
        public string faq_anws { get; set; }
    }
}
