/*
 * One transcript course row: course, grade code, credit hours and title, plus an untyped message.
 */
namespace CytaRex.Models.Academic.Student
{
  public class StudentTranscript
  {
    public object MSG { get; set; }
        public string COURSE { get; set; }
        public string GRDE_CODE { get; set; }
        public string TOTAL_CREDIT_HOURS { get; set; }
        public string COURSE_TITLE { get; set; }
    }
}
