/*
 * Holds a result code and its message, both set to empty strings on construction rather than left
 * null.
 */
namespace PELDADOR.Models
{
    public class ETransActionResult
    {
        public string ResultID { get; set; }
        public string ResultMessage { get; set; }

        public ETransActionResult()
        {
            ResultID = ResultMessage = "";
        }
    }
}
