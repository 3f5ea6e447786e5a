/*
 * Loads the students of one class section as soon as it is built and exposes them with an IsEmpty
 * flag for binding. The constructor starts getStudents without awaiting it, so the list arrives
 * after construction and the page must react to property changes.
 */
using System;
using System.Collections.Generic;
using PELDADOR.Helpers;
using PELDADOR.Models;
using CytaRex.ViewModels;
using Microsoft.AppCenter.Crashes;
using static CytaRex.ScheduleViewModel;

namespace CytaRex
{
    public class SectionStudentsViewModel : BaseViewModel
    {
        Schedule schedule { get; set; }
            public List<SectionStudent> StudentSchedule;

        List<SectionStudent> _students;
        public List<SectionStudent> students
        {
            get
            {
                return _students;
            }
            set
            {
                SetProperty(ref _students, value);

            }
        }

        Boolean _IsEmpty;
        public Boolean IsEmpty
        {
            get
            {
                return _IsEmpty;
            }
            set
            {
                SetProperty(ref _IsEmpty, value);

            }
        }

        public SectionStudentsViewModel(Schedule _schedule)
        {
            schedule = _schedule;
            getStudents();
        }

        /// <summary>
        /// A single entry with MSG sets IsEmpty and leaves students unchanged; a single plain entry
        /// or several set students. No reply, a null list or an empty list changes neither, so
        /// IsEmpty keeps its previous value, which is false on a new instance. The finally block
        /// clears IsLoading even after a failure, which is only logged.
        /// </summary>
        public async void getStudents()
        {
            IsLoading = true;

            try
            {
            RootObject respond = await EmployeeServiceHelper.sharedHelper().getSectionStudents(schedule.CRN, schedule.TERM);

            // A one-entry reply may be a server message; several entries are students.
            if (respond != null && respond.SectionStudents != null)
            {
                if (respond.SectionStudents.Count == 1)
                {
                    if (!string.IsNullOrEmpty(respond.SectionStudents[0].MSG))
                    {
                        IsEmpty = true;
                        
                    }
                    else
                    {
                        IsEmpty = false;
                        students = respond.SectionStudents;
                    }

                }
                else if (respond.SectionStudents.Count > 1)
                {
                    IsEmpty = false;
                    students = respond.SectionStudents;
                }
            }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
            finally
            {
                IsLoading = false;
            }

        }

    }

}
