/*
 * Holds one title and value pair as plain strings, with no logic.
 */
namespace CytaRex.Models
{
	public class AdmissionData
	{
		public string Title { get; set; }
		public string Value { get; set; }
	}
}
