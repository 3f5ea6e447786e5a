/*
 * Data shapes for the doctor attendance services: sessions, status options, the default status
 * code, per-student rows and a per-student attendance record. The first four are deserialized by
 * DoctorServicesHelper.
 */
using System;
using System.Collections.Generic;

namespace PELDADOR.Models.Attendance.Doctors
{
    public class AttendanceSections
    {
        public String TERM_CODE { get; set; }
        public String ITEM_CODE { get; set; }
        public String COURSE { get; set; }
        public String SECTION { get; set; }
        public String TITLE { get; set; }
        public DateTime SESSION_DATE { get; set; }
        public float SESSION_SEQUENCE { get; set; }
        /// <summary>
        /// Expected to start with four digits in HHmm form; GetDoctorAttendanceSchedule reads the
        /// first four characters.
        /// </summary>
        public String SESSION_START_TIME { get; set; }
        public String SESSION_END_TIME { get; set; }
        /// <summary>
        /// GetDoctorAttendanceSchedule overwrites this with whether today's clock has passed the
        /// start time.
        /// </summary>
        public bool SESSION_Status { get; set; }
    }

    public class AttendStatus
    {
        public String STATUS_CODE { get; set; }
        public String STATUS_NAME { get; set; }

    }

    public class DefaultAttendStatus
    {
        public String SYBATRL_TRCKNG_ATST_CODE { get; set; }
    }

    public class AttendanceSectionStudents
    {
        public String STUDENT_ID { get; set; }
        /// <summary>
        /// Numeric here but a string in StudentAttend; DoAttend takes the PIDM as a string.
        /// </summary>
        public float STUDENT_PIDM { get; set; }
        public String STUDENT_NAME { get; set; }
        public String ATTEND_STATUS_CODE { get; set; }
        public String ATTEND_STATUS_NAME { get; set; }
        public String ACTUAL_ATTEND_TIME { get; set; }
        public String ATTEND_NOTE { get; set; }
        public List<AttendStatus> ATTEND_STATUS { get; set; }
        /// <summary>
        /// Stays "unchked.png" when the JSON omits img, because Json.NET leaves the initializer
        /// value in place.
        /// </summary>
        public string img { get; set; } = "unchked.png";
        public int ATTEND_STATUS_SelectedIndex { get; set; }
        public bool CheckBox_Value { get; set; }
        public bool ShowStatus { get; set; }
        public String showstatusimg { get; set; }
        public bool isChecked { get; set; }
    }

    public class StudentAttend
    {
        public String STUDENT_PIDM { get; set; }
        public String ATTEND_STATUS_CODE { get; set; }
        public String ACTUAL_ATTEND_TIME { get; set; }
        public String ATTEND_NOTE { get; set; }
    }
}
