/*
 * Fetches the student's attendance schedule as soon as the view model is built and raises
 * DataIsFilled only when the schedule has at least one item. An empty schedule or a failed call
 * shows the no-courses message instead, and a failure is also reported to App Center Crashes.
 */
using PELDADOR.Helpers;
using PELDADOR.Models;
using Microsoft.AppCenter.Crashes;
using CytaRex.Localization;
using System;

namespace CytaRex.ViewModels
{
    public class StudentAttendanceScheduleViewModel : BaseViewModel
    {
        public delegate void FillingData();
        public event FillingData DataIsFilled;

        public StudentAttendanceSchedule AttendanceSchedule { get; set; }
        public StudentAttendanceScheduleViewModel()
        {
            GetData();
        }

        public async void GetData()

        {
            try
            {
                IsLoading = true;
                AttendanceSchedule = await StudentServicesHelper.sharedHelper().GetStudentAttendanceSchedule();
                IsLoading = false;
                // IsLoading is already cleared here, so it is off in both the empty and the filled
                // case.
                if (AttendanceSchedule.Items.Count == 0)
                {
                    Showresponse(Messages1.NoCourses);
                    return;
                }
                DataIsFilled();
            }
            catch (Exception e)
            {
                IsLoading = false;
                Showresponse(Messages1.NoCourses);
                Crashes.TrackError(e);
            }
        }
    }
}
