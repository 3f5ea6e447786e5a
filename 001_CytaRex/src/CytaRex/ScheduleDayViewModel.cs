/*
 * Declares an empty view model with no state or behavior.
 */
namespace CytaRex
{
    public class ScheduleDayViewModel
    {
        public ScheduleDayViewModel()
        {
        }
    }
}
