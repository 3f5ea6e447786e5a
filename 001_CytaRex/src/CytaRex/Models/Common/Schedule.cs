/*
 * Course schedule rows and their grouping by day. Schedule keeps TERM and TERM_CODE as one shared
 * value, builds TIME from STARTTIME and ENDTIME, and ignores blank writes to TERM, TERM_CODE and
 * DOCTOR_ID. ScheduleCollection holds one day's list and sizes it at 100 units per row.
 */
using System.Collections.Generic;

namespace CytaRex.Models.Common
{
    public class Schedule
    {
        string term;
        string term_code;
        string doctor_id;

        public object MSG { get; set; }

        /// <summary>
        /// Writing either TERM or TERM_CODE sets both backing fields, and null or "" is dropped:
        /// TERM = "X" then TERM_CODE = "" leaves both as "X".
        /// </summary>
        public string TERM { get => term; set { if (value != "" && value != null) { term = value; term_code = value; } } }
        public string TERM_CODE { get => term_code; set { if (value != "" && value != null) {term = value; term_code = value; } } }
        public string CRN { get; set; }
        public string COURSE { get; set; }
        public string SECTION { get; set; }
        public string TITLE { get; set; }
        public string CREDITHOURS { get; set; }
        public string CellColor { get; set; }

        public string SATURDAY { get; set; }
        public string SUNDAY { get; set; }
        public string MONDAY { get; set; }
        public string TUESDAY { get; set; }
        public string WEDNESDAY { get; set; }
        public string THURSDAY { get; set; }
        public string FRIDAY { get; set; }

        /// <summary>
        /// Built on every read, e.g. STARTTIME "08:00" and ENDTIME "09:30" give "08:00 - 09:30",
        /// and both null give " - "; writes are discarded.
        /// </summary>
        public string TIME { get => $"{ STARTTIME } - { ENDTIME }"; set { } }
        public string STARTTIME { get; set; }
        public string ENDTIME { get; set; }

        public string BUILDINGCODE { get; set; }
        public string ROOMCODE { get; set; }
        public string BUILDING_LOCATION { get; set; }
        public string SCHEDULETYPE { get; set; }
        public string DOCTOR_NAME { get; set; }
        /// <summary>
        /// Keeps the last non-empty value; null or "" leaves the earlier ID in place.
        /// </summary>
        public string DOCTOR_ID { get => doctor_id; set { if (value != "" && value != null) { doctor_id = value; } } }
    }

    public class ScheduleCollection
    {
        public string day { get; set; }

        public List<Schedule> scheduleListByDay { get; set; }

        public int DayCoursesCollectionHieght { get; set; }

        public ScheduleCollection(string day, List<Schedule> schedulelist)
        {
            this.day = day;
            scheduleListByDay = schedulelist;
            // 100 per schedule row, so 3 rows give 300 and an empty list gives 0; a null list
            // throws here.
            DayCoursesCollectionHieght = schedulelist.Count * 100;
        }
    }
}
