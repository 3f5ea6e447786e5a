/*
 * Holds the list of attendance reports for the student's courses and, when one is selected,
 * navigates to that course's attendance page. GetData must be called by the page, because the
 * constructor loads nothing. The route carries the selected report's term and item codes as query
 * values.
 */
using CytaRex.Models.Academic.Student;
using CytaRex.Services.Academic.Student;
using CytaRex.Services.Common;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace CytaRex.ViewModels.Academic.Student
{
    internal class StudentAttendanceScheduleViewModel : BaseViewModel
    {
        ObservableCollection<StudentAttendanceReport> _stuAttendanceSchedules;
        public ObservableCollection<StudentAttendanceReport> stuAttendanceSchedules
        {
            get => _stuAttendanceSchedules;
            set
            {
                _stuAttendanceSchedules = value;
                OnPropertyChanged(nameof(stuAttendanceSchedules));
            }
        }

        StudentAttendanceReport _selectedCourse;

        /// <summary>
        /// Setting a non-null course starts navigation at once; setting null only clears the field.
        /// No change notification is raised.
        /// </summary>
        public StudentAttendanceReport selectedCourse
        {
            get => _selectedCourse;
            set
            {
                try
                {
                    _selectedCourse = value;
                    if (_selectedCourse != null)
                    {
                        navigation();
                    }

                }
                catch (Exception ex)
                {
                    ExceptionHandler.ExcCatch(ex);
                }
            }
        }

        /// <summary>
        /// Stores the service result in stuAttendanceSchedules and returns it; on failure it
        /// returns null and leaves the earlier list in place.
        /// </summary>
        public async Task<ObservableCollection<StudentAttendanceReport>> GetData()
        {
            try
            {
                stuAttendanceSchedules = await StudentServ.sharedHelper().GetStudentAttendanceSchedule();
                return stuAttendanceSchedules;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return null;
            }
        }

        public async void navigation()
        {
            try
            {
                // The route string is built before the first await, so it uses the course that was
                // just assigned.
                await Shell.Current.GoToAsync($"Academic/Attendance/StudentCourseAttendanceView?TCode={selectedCourse.TERM_CODE}&ICode={selectedCourse.ITEM_CODE}");
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        public StudentAttendanceScheduleViewModel()
        {

        }
    }
}
