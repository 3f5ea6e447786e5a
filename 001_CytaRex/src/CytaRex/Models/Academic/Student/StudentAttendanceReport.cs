/*
 * Identifies a course section within a term by item code, course, section and title.
 */
namespace CytaRex.Models.Academic.Student
{
  class StudentAttendanceReport
  {
        public string TERM_CODE { get; set; } 
        public string ITEM_CODE { get; set; } 
        public string COURSE { get; set; } 
        public string SECTION { get; set; } 
        public string TITLE { get; set; }
    }
}
