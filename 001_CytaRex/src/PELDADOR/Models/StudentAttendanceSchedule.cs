/*
 * Wraps a list of schedule items that starts empty rather than null.
 */
using System.Collections.Generic;

namespace PELDADOR.Models
{
    public class StudentAttendanceSchedule
    {
        /// <summary>
        /// The public setter lets callers replace the list, even with null.
        /// </summary>
        public List<StudentAttendanceScheduleItem> Items { get; set; }

        public StudentAttendanceSchedule()
        {
            Items = new List<StudentAttendanceScheduleItem>();
        }
    }
}
