/*
 * Holds one student's exam entry: identity, programme, course, exam time and place, and QR data,
 * with no behaviour of its own. There is no constructor, so every property starts null.
 */
namespace PELDADOR.Models
{
    public class ExamCodeInfo
    {
        public string STUDENT_ID { get; set; }
        public string STUDENT_NAME { get; set; }
        public string COLLEGE_NAME { get; set; }
        public string TERM_TEXT { get; set; }
        public string CAMPUS_NAME { get; set; }
        public string MAJOR_NAME { get; set; }
        public string NATIONAL_ID { get; set; }
        public string STUDY_TYPE { get; set; }
        public string PROGRAM_NAME { get; set; }
        public string COURSE { get; set; }
        public string TITLE { get; set; }
        public string STARTTIME { get; set; }
        public string ENDTIME { get; set; }
        public string EXAM_DATE { get; set; }
        public string EXAM_DAY { get; set; }
        public string QR_INFO { get; set; }
        public string EXAM_PLACE { get; set; }
        /// <summary>
        /// Typed object rather than string, so it holds whatever value is assigned, not only text.
        /// </summary>
        public object MSG { get; set; }
        public string Day { get; set; }
        public string Month { get; set; }
        public string Year { get; set; }
        /// <summary>
        /// QRCodeImages is a string and QRCodeImage an object, and nothing here links one to the
        /// other.
        /// </summary>
        public string QRCodeImages { get; set; }
        public object QRCodeImage { get; set; }
    }
}
