/*
 * Internal model of one service entry: an int SERVICEID, strings for receiver, date, descriptions
 * and STATUS, and NOTES typed object.
 */
namespace CytaRex.Models.Employee
{

    internal class PermissionUserModel
    {
        public int SERVICEID { get; set; }
        public string USERRECIEVERNO { get; set; }
        public string SERVICEWFDATE { get; set; }
        public object NOTES { get; set; }
        public string DESCRIPTION { get; set; }
        public string DESCRIPTIONFORM { get; set; }
        public string STATUS { get; set; }
    }
}
