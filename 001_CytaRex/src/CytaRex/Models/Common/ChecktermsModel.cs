/*
 * Internal model pairing a TERMCODE string with its TERMTEXT string.
 */
namespace CytaRex.Models.Common
{
    internal class ChecktermsModel
    {
        public string TERMCODE { get; set; }
        public string TERMTEXT { get; set; }
    }
}
