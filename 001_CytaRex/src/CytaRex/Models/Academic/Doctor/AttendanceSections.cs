/*
 * Describes one class session of a course section: term, item code, course, section, title, date,
 * sequence number, start and end times, and a status flag.
 */
namespace CytaRex.Models.Academic.Doctor
{
  class AttendanceSections
  {
        public string TERM_CODE { get; set; }  
        public string ITEM_CODE { get; set; }  
        public string COURSE { get; set; }  
        public string SECTION { get; set; }  
        public string TITLE { get; set; }  
        public string SESSION_DATE { get; set; }  
        public float SESSION_SEQUENCE { get; set; }  
        public string SESSION_START_TIME { get; set; }  
        public string SESSION_END_TIME { get; set; }  
        public bool SESSION_Status { get; set; }  
    }
}
