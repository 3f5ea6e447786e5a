/*
 * A site map entry of string IDs and names, PSite_ID, SDomain and an int SUBS.
 */
namespace CytaRex.Models.Public
{
    public class SiteMap
    {
        public string CID { get; set; }
        public string C_NAME { get; set; }
        public string Site_ID { get; set; }
        public string Site_Name { get; set; }
        public string PSite_ID { get; set; }
        public int SUBS { get; set; }
        public string SDomain { get; set; }
    }
}
