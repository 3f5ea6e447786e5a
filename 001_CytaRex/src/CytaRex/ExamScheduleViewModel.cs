/*
 * Fetches the final exam schedule from the student service helper and splits each row's EXAM_DATE
 * into day, localized month name and year text for display. It then publishes the list together
 * with an IsEmpty flag. LoadSchedule is async void, so callers cannot await it. IsLoading is
 * raised before the fetch and cleared after both success and failure.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using CytaRex.Localization;
using CytaRex.Localization.Academic.Student;
using CytaRex.Services.Common;
using CytaRex.ViewModels;
using PELDADOR.Helpers;
using PELDADOR.Models;

namespace CytaRex
{
    public class ExamScheduleViewModel : BaseViewModel
    {
        List<FinalExamSchedual> _examScheduleList;
        public List<FinalExamSchedual> examScheduleList
        {
            get { return _examScheduleList; }
            set { SetProperty(ref _examScheduleList, value); }
        }

        bool _IsEmpty;
        public bool IsEmpty
        {
            get { return _IsEmpty; }
            set { SetProperty(ref _IsEmpty, value); }
        }

        public string Text { get { return Messages.LBLNoRes; } }

        public async void LoadSchedule()
        {
            try
            {
                IsLoading = true;
                List<FinalExamSchedual> exams = await StudentServicesHelper.sharedHelper().GetFinalExamsSchedule();
                // Twelve localized month names, indexed from 0 for January.
                string[] months = { LocalExamCardInfo.LBLJan, LocalExamCardInfo.LBLFeb, LocalExamCardInfo.LBLMar, LocalExamCardInfo.LBLApri, LocalExamCardInfo.LBLMay, LocalExamCardInfo.LBLJun,
                    LocalExamCardInfo.LBLJuly, LocalExamCardInfo.LBLAug, LocalExamCardInfo.LBLSept, LocalExamCardInfo.LBLOct, LocalExamCardInfo.LBLNov, LocalExamCardInfo.LBLDec };
                // The server answers "no exams" with one row that carries only MSG.
                if (exams != null && exams.Count > 0 && exams[0].MSG != null)
                    exams = null;
                if (exams != null)
                {
                    foreach (FinalExamSchedual exam in exams)
                    {
                        // EXAM_DATE is parsed with the invariant culture, and a value it cannot
                        // parse throws into the catch below.
                        DateTime examDate = Convert.ToDateTime(exam.EXAM_DATE, CultureInfo.InvariantCulture);
                        exam.Day = examDate.Day.ToString(CultureInfo.InvariantCulture);
                        // Month runs 1 to 12, so a March date gives index 2 and LBLMar.
                        exam.Month = months[examDate.Month - 1];
                        exam.Year = examDate.Year.ToString(CultureInfo.InvariantCulture);
                    }
                }
                examScheduleList = exams;
                // Null here covers both a null reply and the MSG-only reply.
                IsEmpty = exams == null || exams.Count == 0;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                // On failure examScheduleList keeps whatever it held before, and only IsEmpty
                // changes.
                IsEmpty = true;
            }
            IsLoading = false;
        }
    }
}
