/*
 * Carries three string properties, Msg1, Msg2 and Complite, with no behaviour of its own.
 */
using CytaRex.Localization;

namespace CytaRex.Models
{
	public class AdmissionConfirmationMsg
	{
		public string Msg1 { get; set; }
		public string Msg2 { get; set; }
		public string Complite { get; set; }
	}
}
