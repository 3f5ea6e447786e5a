/*
 * Holds current and total GPA, hours and points, all as strings, so any arithmetic needs parsing
 * first and none happens here.
 */
namespace CytaRex.Models
{
	public class CalculateGPAModel
	{
		public string CurrentGPA { get; set; }
		public string CurrentHours { get; set; }
		public string CurrentPoints { get; set; }
		public string TotalGPA { get; set; }
		public string TotalHours { get; set; }
		public string TotalPoints { get; set; }
	}
}
