/*
 * Holds one comment line, starting as an empty string.
 */
namespace PELDADOR.Models
{
    public class ETransComment
    {
        public string LINE1 { get; set; }
        public ETransComment()
        {
            LINE1 = "";
        }
    }
}
