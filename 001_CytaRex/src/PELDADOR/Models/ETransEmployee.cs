/*
 * Holds one employee's number, full name and department name with a settable isSelected flag.
 */
namespace PELDADOR.Models
{
    public class ETransEmployee
    {
        public string EMP_NO { get; set; }
        public string FULLNAME { get; set; }
        public string DEPT_NAME_A { get; set; }
        public bool isSelected { get; set; }
    }
}
