/*
 * Holds a manager's employee number and name with a settable isSelected flag.
 */
namespace PELDADOR.Models
{
    public class ETransManager
    {
        public string EMPLOYEE_NO { get; set; }
        public string Employee_Name { get; set; }
        public bool isSelected { get; set; }
    }
}
