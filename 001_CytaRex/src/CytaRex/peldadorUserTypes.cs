/*
 * Gives each of four UserType members a second name with the same underlying value.
 */
using PELDADOR.Enums;

namespace CytaRex
{
    public enum peldadorUserTypes
    {
        adminUser = UserType.Doctor,
        studentUser = UserType.Student,
        nonAcademicUser = UserType.Employee,
        visitor = UserType.CompanyEmployee
    }
}
