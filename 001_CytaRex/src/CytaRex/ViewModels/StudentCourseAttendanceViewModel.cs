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

        public StudentCourseAttendanceViewModel(string termCode, string itemCode)
        {
            // The fetch starts in the constructor, so DataIsFilled should be subscribed to right
            // after construction.
            GetData(termCode, itemCode);
        }

        public async void GetData(string termCode, string itemCode)
        {
            IsLoading = true;
            // No try/catch here: a failing call skips resetting IsLoading and raising
            // DataIsFilled.
            CourseAttendance = await StudentServicesHelper.sharedHelper().GetStudentCourseAttendance( termCode,  itemCode);
            IsLoading = false;
            DataIsFilled();
        }
    }
}
