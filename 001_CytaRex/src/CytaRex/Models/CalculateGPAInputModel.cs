/*
 * Carries a term code, a course CRN and a grade as strings; no calculation happens here.
 */
namespace CytaRex.Models
{
	public class CalculateGPAInputModel
	{
		public string TermCode { get; set; }
		public string CourseCRN { get; set; }
		public string CourseGrade { get; set; }
	}
}
