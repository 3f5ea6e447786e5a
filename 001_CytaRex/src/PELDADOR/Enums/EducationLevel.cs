/*
 * Two education levels; the trailing comma adds no member.
 */
namespace PELDADOR.Enums
{
    public enum EducationLevel
    {
        HighSchool,
        Diploma,
    }
}
