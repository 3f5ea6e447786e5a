/*
 * Bundles nine lists so that one object can hold any mix of them: services, student and doctor
 * schedules, doctor info, transcript terms, student info, transcript rows, section students and
 * section info. RootObjectArray wraps a list of these bundles.
 */
using CytaRex.Models.Academic.Doctor;
using CytaRex.Models.Common;
using System.Collections.Generic;

namespace CytaRex.Models.Academic.Student
{
  public class ListOfModels
  {
    public List<Service> ServicesList { get; set; }
    public List<StudentSchedule> studentSchedule { get; set; }
    public List<Doctor.DoctorSchedule> doctorSchedule { get; set; }
    public List<DoctorInfo> DoctorInfo { get; set; }
    public List<StudentTransTerm> StudentTransTerms { get; set; }
    public List<StudentInfoModel> StudentInfo { get; set; }
    public List<StudentTranscript> studentTranscript { get; set; }
    public List<SectionStudent> SectionStudents { get; set; }
    public List<SectionInfo> SectionInfo { get; set; }
  }
  public class RootObjectArray
  {
    public List<ListOfModels> rootObjectArray { get; set; }
  }
}
