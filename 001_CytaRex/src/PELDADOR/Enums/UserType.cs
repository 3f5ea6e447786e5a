/*
 * Lists user kinds; no member is zero, so default matches none.
 */
namespace PELDADOR.Enums
{
    public enum UserType
    {
        Doctor = 2,
        Student = 3,
        Employee = 5,
        CompanyEmployee = 6,
    }
}
