/*
 * Maps a student profile, whose JSON uses upper-case keys, onto camel-case properties through
 * Newtonsoft attributes. RootStudentSchedule groups the schedule, student-info and section-student
 * lists.
 */
using System.Collections.Generic;

using Newtonsoft.Json;

namespace CytaRex.Models.Academic.Student
{
  public class StudentInfoModel
  {
    /// <summary>
    /// Newtonsoft matches incoming and outgoing keys by each JsonProperty string, not by the C#
    /// name. A property can therefore be renamed freely, but changing the attribute string changes
    /// which field fills it.
    /// </summary>
    [JsonProperty("STUDENT_ID")]
    public string studentId { get; set; }

    [JsonProperty("STUDENT_NAME")]
    public string studentName { get; set; }

    [JsonProperty("COLLEGE_NAME")]
    public string collageName { get; set; }

    [JsonProperty("CAMPUS_NAME")]
    public string campusName { get; set; }

    [JsonProperty("MAJOR_NAME")]
    public string majorName { get; set; }

    [JsonProperty("DEPARTMENT_NAME")]
    public string departmentName { get; set; }

    [JsonProperty("STUDY_TYPE")]
    public string studyType { get; set; }

    /// <summary>
    /// The key is bound as STUDY_LEVE, exactly as written, so only a field with that key fills
    /// studyLevel.
    /// </summary>
    [JsonProperty("STUDY_LEVE")]
    public string studyLevel { get; set; }

    [JsonProperty("STUDENT_STATUS")]
    public string studentStatus { get; set; }

    [JsonProperty("GENDER")]
    public string gender { get; set; }

    [JsonProperty("STUDENT_NAME_EN")]
    public string studentNameEn { get; set; }

    [JsonProperty("COLLEGE_NAME_EN")]
    public string collageNameEn { get; set; }

    [JsonProperty("CAMPUS_NAME_EN")]
    public string campusNameEn { get; set; }

    [JsonProperty("MAJOR_NAME_EN")]
    public string majorNameEn { get; set; }

    [JsonProperty("DEPARTMENT_NAME_EN")]
    public string departmentNameEn { get; set; }

    [JsonProperty("STUDY_TYPE_EN")]
    public string studyTypeEn { get; set; }

    [JsonProperty("STUDY_LEVE_EN")]
    public string studyLevelEn { get; set; }

    [JsonProperty("STUDENT_STATUS_EN")]
    public string studentStatusEn { get; set; }

    [JsonProperty("GENDER_EN")]
    public string genderEn { get; set; }

    /// <summary>
    /// GPA and both hour counts are kept as strings, so any arithmetic on them needs parsing first.
    /// </summary>
    [JsonProperty("GPA")]
    public string GPA { get; set; }

    [JsonProperty("ATTEMPTED_HOURS")]
    public string attemptedHours { get; set; }

    [JsonProperty("EARNED_HOURS")]
    public string earnedHours { get; set; }

    [JsonProperty("STUDENT_IDENTITY")]
    public string studentIdentity { get; set; }

    [JsonProperty("REGISTRATION_STATUS")]
    public string registrationStatus { get; set; }

    [JsonProperty("NEW_STATUS_TEXT")]
    public string newStatusText { get; set; }

    [JsonProperty("STUDENT_EMAIL")]
    public string studentEmail { get; set; }

    /// <summary>
    /// NEW_STATUS_VAL is read as a double, unlike the string fields around it.
    /// </summary>
    [JsonProperty("NEW_STATUS_VAL")]
    public double newStatusVal { get; set; }

    /// <summary>
    /// Typed as object, so whatever JSON arrives is kept as is; Newtonsoft gives a JToken for
    /// objects and arrays.
    /// </summary>
    [JsonProperty("STDImage")]
    public object STDImage { get; set; }
  }

  /// <summary>
  /// These properties have no JsonProperty attributes, so keys are matched to their C# names, using
  /// Newtonsoft's case-insensitive fallback.
  /// </summary>
  public class RootStudentSchedule
  {
        public List<StudentSchedule> StudentSchedule { get; set; }
        public List<StudentInfoModel> StudentInfo { get; set; }
        public List<SectionStudent> SectionStudents { get; set; }
  }
}
