/*
 * Groups the GPA-related shapes: a calculation result with current and total GPA, hours and points
 * as strings; a per-course input of term, CRN and grade; a schedule row with an expected GPA and
 * an exclusion flag; and section and section-student records.
 */
using CytaRex.Models.Academic.Doctor;

namespace CytaRex.Models.Academic.Student
{
  class CalculateGpaModel
  {
    /// <summary>
    /// This class is nested, so outside code reaches it as CalculateGpaModel.CalculateGPAModel, and
    /// likewise the input model below.
    /// </summary>
    public class CalculateGPAModel
    {
            public string CurrentGPA { get; set; }
            public string CurrentHours { get; set; }
            public string CurrentPoints { get; set; }
            public string TotalGPA { get; set; }
            public string TotalHours { get; set; }
            public string TotalPoints { get; set; }
        }
        public class CalculateGPAInputModel
        {
            public string TermCode { get; set; }
            public string CourseCRN { get; set; }
            public string CourseGrade { get; set; }
        }
    }
  class GpaSchedule : StudentSchedule
    {
        public string ExpectedGpa { get; set; }
        public bool IsExcluded { get; set; }
    }

  public class SectionInfo
  {
        public string COURSE { get; set; }
        public string SECTION { get; set; }
        public string TERM_TEXT { get; set; }
        public string CRN { get; set; }
    }
  public class SectionStudent
  {
    public string MSG { get; set; }
        public string STUDENT_ID { get; set; }
        public string STUDENT_NAME { get; set; }
    }
}
