/*
 * Holds an employee number and full name with a settable isSelected flag.
 */
namespace PELDADOR.Models
{
    public class Mangers_AllEmployee
    {
        public string EMP_NO { get; set; }
        public string FULLNAME { get; set; }
        public bool isSelected { get; set; }
    }
}
