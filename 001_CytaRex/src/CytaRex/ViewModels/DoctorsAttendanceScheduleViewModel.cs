/*
 * Loads the doctor's attendance schedule as soon as the view model is constructed. GetData fetches
 * the list through DoctorServicesHelper, then either shows a no-schedule message for an empty list
 * or raises DataIsFilled so the page can render AttendanceSchedule.
 */
using System;
using System.Collections.Generic;
using PELDADOR.Helpers;
using PELDADOR.Models.Attendance.Doctors;
using CytaRex.Localization;
using CytaRex.Localization.Academic.Doctor;

namespace CytaRex.ViewModels
{
    public class DoctorsAttendanceScheduleViewModel : BaseViewModel
    {
            public List<AttendanceSections> AttendanceSchedule { get; set; }

        public event FillingData DataIsFilled;
        public DoctorsAttendanceScheduleViewModel()
        {
            GetData();
        }

        public async void GetData()
        {
            IsLoading = true;
            AttendanceSchedule = await DoctorServicesHelper.sharedHelper().GetDoctorAttendanceSchedule();
            IsLoading = false;

            if (AttendanceSchedule.Count == 0)
            {
                this.Showresponse(LocalDoctorAttendanceSchedule.AlertNoSch);
            }
            else
            {
                // Invoked without a null check, so a handler must be attached before the fetch
                // started by the constructor completes.
                DataIsFilled();
            }
        }

        public delegate void FillingData();
    }
}
