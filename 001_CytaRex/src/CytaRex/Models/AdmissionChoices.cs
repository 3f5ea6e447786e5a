/*
 * Pairs a choice title with its name as two plain strings, with no logic.
 */
namespace CytaRex.Models
{
	public class AdmissionChoices
	{
		public string CHOICE_Title { get; set; }
		public string CHOICE_NAME { get; set; }
	}
}
