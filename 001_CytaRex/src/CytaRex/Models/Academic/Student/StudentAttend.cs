/*
 * One student's attendance entry: student key, status code, attend time and note, all stored as
 * strings.
 */
namespace CytaRex.Models.Academic.Student
{
  class StudentAttend
  {
        public string STUDENT_PIDM { get; set; }
		public string ATTEND_STATUS_CODE { get; set; }
        public string ACTUAL_ATTEND_TIME { get; set; }
        public string ATTEND_NOTE { get; set; }
    }
}
