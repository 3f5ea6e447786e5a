/*
 * Pairs a list of doctor schedules with a list of doctor records, each holding an ID, a name and
 * term text.
 */
using CytaRex.Models.Academic.Doctor;
using System.Collections.Generic;

namespace CytaRex.Models.Academic.Student
{
  public class DoctorInfo
  {
        public string DOCTOR_ID { get; set; }
        public string DOCTOR_NAME { get; set; }
        public string TERM_TEXT { get; set; }
  }

  public class RootDoctorSchedule
  {
        public List<DoctorSchedule> doctorSchedule { get; set; }
        public List<DoctorInfo> doctorInfo { get; set; }
    }
}
