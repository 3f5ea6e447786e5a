/*
 * Internal model of an employee's address, contact and vacation details. Most fields are strings,
 * including the VAC_ dates and STATUS with STATUS_TEXT; only EMRG_VAC_BY_YEAR and VAC_PERIOD are
 * double, so they start at 0 rather than null.
 */
namespace CytaRex.Models.Employee
{
    internal class EmployeeInfoModel
    {
        public string CURR_ADD_COUNTRY { get; set; }
        public string CITY { get; set; }
        public string NEIGHBORHOOD { get; set; }
        public string STREET { get; set; }
        public string PHONENO { get; set; }
        public string MOBILENO { get; set; }
        public string ALTEMAIL { get; set; }
        public string WORKPHONE { get; set; }
        public string EMAIL { get; set; }
        public string VAC_START_DATE { get; set; }
        public string VAC_END_DATE { get; set; }
        public double EMRG_VAC_BY_YEAR { get; set; }
        public double VAC_PERIOD { get; set; }
        public string STATUS { get; set; }
        public string STATUS_TEXT { get; set; }
        public string CREATE_DATE { get; set; }
    }
}
