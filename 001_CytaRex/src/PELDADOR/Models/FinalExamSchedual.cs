/*
 * Holds one final exam slot for a course section: term, CRN, exam code, times, room, building and
 * date. All properties start null.
 */
namespace PELDADOR.Models
{
    public class FinalExamSchedual
    {
        public string TERM { get; set; }
        public string CRN { get; set; }
        public string EXAM_CODE { get; set; }
        public string COURSE { get; set; }
        public string SECTION { get; set; }
        public string TITLE { get; set; }
        public string STARTTIME { get; set; }
        public string ENDTIME { get; set; }
        public string BUILDINGCODE { get; set; }
        public string ROOMCODE { get; set; }
        public string EXAM_DATE { get; set; }
        public string EXAM_DAY { get; set; }
        public string BUILDING_LOCATION { get; set; }
        public object MSG { get; set; }

        /// <summary>
        /// Day, Month and Year are separate settable strings; nothing in this class derives them
        /// from EXAM_DATE.
        /// </summary>
        public string Day { get; set; }
        public string Month { get; set; }
        public string Year { get; set; }
    }
}
