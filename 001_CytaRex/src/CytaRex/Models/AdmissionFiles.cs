/*
 * Stores Valid, FileName and FileNamRequired as plain strings; nothing here checks or converts
 * them.
 */
namespace CytaRex.Models
{
	public class AdmissionFiles
	{
		public string Valid { get; set; }
		public string FileName { get; set; }
		public string FileNamRequired { get; set; }
	}
}
