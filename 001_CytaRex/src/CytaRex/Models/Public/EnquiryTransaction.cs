/*
 * Data holder for a transaction enquiry: department, section and date text.
 */
namespace CytaRex.Models.Public
{
    public class EnquiryTransaction
    {
        public string DEPT_NAME { get; set; }
        public string SECT_NAME { get; set; }
        public string UX_DATE { get; set; }
    }
}
