/*
 * Two single-character string constants, one per patient option.
 */
namespace CytaRex.Helpers
{
    public static class PatientOptionsIcons
    {
        public const string PatientReservation = "\uf274";
        public const string PatientVisits = "\uf0f0";
    }
}
