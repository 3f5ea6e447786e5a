/*
 * Holds one student's row in a section's attendance sheet. The row carries the student's
 * identifiers, the recorded status, time and note, and UI-state fields for an image, a status
 * picker index and checkbox flags.
 */
namespace CytaRex.Models.Academic.Doctor
{
    class AttendanceSectionStudents
    {
        /// <summary>
        /// Every new row starts with "unchked.png" until the value is changed.
        /// </summary>
        public string img { get; set; } = "unchked.png";
        public string STUDENT_ID { get; set; }
        public float STUDENT_PIDM { get; set; }
        public string STUDENT_NAME { get; set; }
        public string ATTEND_STATUS_CODE { get; set; }
        public string ATTEND_STATUS_NAME { get; set; }
        public string ACTUAL_ATTEND_TIME { get; set; }
        public string ATTEND_NOTE { get; set; }
        public int ATTEND_STATUS_SelectedIndex { get; set; }
        public bool CheckBox_Value { get; set; }
        public bool ShowStatus { get; set; }
        public string showstatusimg { get; set; }
        public bool isChecked { get; set; }
    }
}
