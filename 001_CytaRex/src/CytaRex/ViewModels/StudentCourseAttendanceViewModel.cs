/*
 * Loads attendance for one course, identified by term code and item code, and exposes it as
 * CourseAttendance. Loading starts in the constructor. IsLoading is set for the call and cleared
 * on both outcomes, and DataIsFilled is raised only after a successful fetch.
 */
using PELDADOR.Helpers;
using PELDADOR.Models;
using CytaRex.Localization;
using System;

namespace CytaRex.ViewModels
{
    public class StudentCourseAttendanceViewModel : BaseViewModel
    {
        public delegate void FillingData();
        public event FillingData DataIsFilled;

        public StudentCourseAttendance CourseAttendance { get; set; }

        /// <summary>
        /// Both codes are passed unchanged to the service call.
        /// </summary>
        public StudentCourseAttendanceViewModel(string termCode, string itemCode)
        {
            GetData(termCode, itemCode);
        }

        public async void GetData(string termCode, string itemCode)
        {
            IsLoading = true;
            // A failing call resets IsLoading but does not raise DataIsFilled.
            try
            {
                CourseAttendance = await StudentServicesHelper.sharedHelper().GetStudentCourseAttendance( termCode,  itemCode);
            }
            catch (Exception)
            {
                IsLoading = false;
                return;
            }
            IsLoading = false;
            DataIsFilled();
        }
    }
}
