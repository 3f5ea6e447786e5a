/*
 * Integer result codes, zero to seven, for a booking attempt.
 */
namespace CytaRex
{
    public enum BookResulte
    {
        Success = 0,
        Double = 1,
        DateDouble = 2,
        QueueNum = 3,
        Full = 4,
        QueueStatus = 5,
        SameDay = 6,
        MaxInWeek = 7
    }
}
