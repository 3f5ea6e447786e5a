/*
 * Gives doctor schedules the shared Schedule shape and adds nothing to it.
 */
using CytaRex.Models.Common;

namespace CytaRex.Models.Academic.Doctor
{
  public class DoctorSchedule : Schedule
  {
  }
  
}
