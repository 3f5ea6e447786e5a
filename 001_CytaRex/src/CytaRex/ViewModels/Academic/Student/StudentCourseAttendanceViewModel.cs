/*
 * Loads and shows the attendance sessions of one course, identified by a term code and an item
 * code. The constructor stores both codes and then starts GetData without awaiting it. After
 * loading, each session date is rewritten as a short date.
 */
using CytaRex.Models.Academic.Student;
using CytaRex.Services.Academic.Student;
using CytaRex.Services.Common;
using System;
using System.Collections.ObjectModel;
using System.Globalization;

namespace CytaRex.ViewModels.Academic.Student
{
    internal class StudentCourseAttendanceViewModel : BaseViewModel
    {
        /// <summary>
        /// These must be set before GetData runs because it reads them directly; the constructor
        /// assigns them first for that reason.
        /// </summary>
        public string TCODE;
        public string ICODE;
        ObservableCollection<StudentCourseAttendance> _stuAttendance;
        public ObservableCollection<StudentCourseAttendance> stuAttendance
        {
            get => _stuAttendance;
            set
            {
                _stuAttendance = value;
                OnPropertyChanged(nameof(stuAttendance));
            }
        }

        public StudentCourseAttendanceViewModel(string TCode, string ICode)
        {
            try
            {
                TCODE = TCode;
                ICODE = ICode;
                GetData();
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        public async void GetData()
        {
            try
            {
                stuAttendance = await StudentServ.sharedHelper().GetStudentCourceAttendance(TCODE, ICODE);

                // A null or empty result skips the reformatting.
                if (stuAttendance != null && stuAttendance.Count > 0)
                {
                    foreach (StudentCourseAttendance item in stuAttendance)
                    {
                        // Parsed with the invariant culture and rewritten with the current
                        // culture's short date pattern "d". A parse failure ends the loop, so the
                        // remaining items keep their raw text.
                        item.SESSION_DATE = DateTime.Parse(item.SESSION_DATE, System.Globalization.CultureInfo.InvariantCulture).ToString("d");
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }
    }
}
