/*
 * Days of the week starting at Saturday, so Saturday is 0 and Friday is 6.
 */
namespace CytaRex.Enums
{
    public enum DaysOfWeek
    {
        Saturday,
        Sunday,
        Monday,
        Tuesday,
        Wednesday,
        Thursday,
        Friday
    }
}
