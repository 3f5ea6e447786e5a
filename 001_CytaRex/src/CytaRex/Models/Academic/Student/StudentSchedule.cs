/*
 * A student's Schedule row with an expected GPA and an inclusion flag that starts true.
 */
using CytaRex.Models.Academic.Doctor;
using CytaRex.Models.Common;

namespace CytaRex.Models.Academic.Student
{
  public class StudentSchedule : Schedule
  {
		public string ExpectedGpa { get; set; }

		public bool IsCourseIncluded { get; set; } = true;
	}
}
