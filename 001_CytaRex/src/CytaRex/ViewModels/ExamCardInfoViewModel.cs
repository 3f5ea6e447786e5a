/*
 * Loads the exam card entries for a course and exam code and prepares their dates for display.
 * GetExamCode raises IsLoading, awaits the student services helper, stores the returned list, then
 * raises DataIsFilled and a change for ExamCardInfoV. It then splits each entry's EXAM_DATE into
 * Day, Year and a localized month label. Any failure is reported to App Center and swallowed, and
 * the loading flag is always cleared afterwards.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using PELDADOR.Helpers;
using PELDADOR.Models;
using System.ComponentModel;
using CytaRex.Localization;
using CytaRex.Localization.Academic.Student;

namespace CytaRex.ViewModels
{
    class ExamCardInfoViewModel : BaseViewModel, INotifyPropertyChanged
    {
        public List<ExamCodeInfo> ExamCardInfoV { get; set; }
        public delegate void FillingData();
        public event FillingData DataIsFilled;
        /// <summary>
        /// This declaration hides the base class event, so listeners must subscribe on this type to
        /// get these notifications.
        /// </summary>
        public new event PropertyChangedEventHandler PropertyChanged;
        public string QRinfo { set; get; }
        /// <summary>
        /// Being async void, callers cannot await it; completion is signalled only through
        /// DataIsFilled and the property change events.
        /// </summary>
        public async void GetExamCode(string CRN,string Exam_code)
        {
            IsLoading = true;
            PropertyChanged(this, new PropertyChangedEventArgs("IsLoading"));
            try
            {
                ExamCardInfoV= await StudentServicesHelper.sharedHelper().GetExamCardInfo(CRN,Exam_code);
                // Subscribers run before the loop below fills Day, Month and Year.
                DataIsFilled();
                PropertyChanged(this, new PropertyChangedEventArgs("ExamCardInfoV"));
                foreach (ExamCodeInfo temp in ExamCardInfoV)
                {
                    // Convert.ToDateTime parses the string using the current culture.
                    DateTime tempDate = Convert.ToDateTime(temp.EXAM_DATE);
                    // Invariant culture keeps these as plain digits, so the switch keys match.
                    temp.Day = tempDate.Day.ToString(CultureInfo.InvariantCulture);
                    temp.Month = tempDate.Month.ToString(CultureInfo.InvariantCulture);
                    temp.Year = tempDate.Year.ToString(CultureInfo.InvariantCulture);
                    // A date in March gives Month "3", which is replaced by LBLMar; DateTime.Month
                    // is always 1 to 12, so one case always applies.
                    switch(temp.Month)
                    {
                        case "1":
                            temp.Month = LocalExamCardInfo.LBLJan;
                            break;
                        case "2":
                            temp.Month = LocalExamCardInfo.LBLFeb;
                            break;
                        case "3":
                            temp.Month = LocalExamCardInfo.LBLMar;
                            break;
                        case "4":
                            temp.Month = LocalExamCardInfo.LBLApri;
                            break;
                        case "5":
                            temp.Month = LocalExamCardInfo.LBLMay;
                            break;
                        case "6":
                            temp.Month = LocalExamCardInfo.LBLJun;
                            break;
                        case "7":
                            temp.Month = LocalExamCardInfo.LBLJuly;
                            break;
                        case "8":
                            temp.Month = LocalExamCardInfo.LBLAug;
                            break;
                        case "9":
                            temp.Month = LocalExamCardInfo.LBLSept;
                            break;
                        case "10":
                            temp.Month = LocalExamCardInfo.LBLOct;
                            break;
                        case "11":
                            temp.Month = LocalExamCardInfo.LBLNov;
                            break;
                        case "12":
                            temp.Month = LocalExamCardInfo.LBLDec;
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                // The error is reported and not rethrown, so execution still reaches the IsLoading
                // reset below.
                Microsoft.AppCenter.Crashes.Crashes.TrackError(e);
            }
            IsLoading = false;
            PropertyChanged(this, new PropertyChangedEventArgs("IsLoading"));
            // Announces Month after the labels have replaced the numeric values.
            PropertyChanged(this, new PropertyChangedEventArgs("Month"));
        }
    }
}
