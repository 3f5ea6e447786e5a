/*
 * Pairs a term code with its text as two plain strings, with no logic.
 */
namespace CytaRex.Models
{
	public class ChktermsModel
	{
		public string TERMCODE { get; set; }
		public string TERMTEXT { get; set; }
	}
}
