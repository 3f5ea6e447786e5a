/*
 * Wraps the student services calls for a GPA screen, which fetch the current term, the stored GPA
 * and the class schedule, and calculate a GPA from a list of inputs. It also checks single text
 * entries. Each remote call reports a failure to App Center, clears IsLoading and raises fireAlert
 * with the network error text instead of throwing. The term, GPA and calculation results are kept
 * in fields, so a failed call returns what the last successful call stored, or null if none did.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AppCenter.Crashes;
using CytaRex.ViewModels;
using CytaRex.Models;
using CytaRex.Localization;
using PELDADOR.Models;
using PELDADOR.Helpers;

namespace CytaRex
{
    public class GpaCalculatorViewModel : BaseViewModel
    {
        private List<Schedule> _scheduleItems;
        public event FireAlert fireAlert;
        public delegate void FireAlert(string title, string alert);
        private string _calculateGpaOutput;
        private CalculateGPAModel _calculateGpaInfo;
        public event DataChanged DisplayPredictedGpaEvent;
        public delegate void DataChanged();
        private string _gpa;

        private ChktermsModel currentterm;

        private int _height;

        /// <summary>
        /// Raises PropertyChanged only when the value actually changes, so assigning the same
        /// height twice notifies once.
        /// </summary>
        public int Height
        {
            get { return _height; }
            set
            {
                if (_height != value)
                {
                    _height = value;
                    OnPropertyChanged("Height");
                }
            }
        }

        public GpaCalculatorViewModel()
        {
        }


        /// <summary>
        /// Returns TERMTEXT of the cached term, which is null when no term has ever been fetched.
        /// After a failure it is the term from the previous successful call.
        /// </summary>
        public async Task<String> GetCurrentTerm()
        {
            try
            {
                currentterm = await StudentServicesHelper.sharedHelper().Chkterms();
            }
            catch (Exception e)
            {
                Crashes.TrackError(e);

                IsLoading = false;
                fireAlert("", Messages.NetworkError);
            }
            return currentterm?.TERMTEXT;
        }

        public async Task<String> GetGpa()
        {
            try
            {
                _gpa = await StudentServicesHelper.sharedHelper().GetGPA();
            }
            catch (Exception e)
            {
                Crashes.TrackError(e);

                IsLoading = false;
                fireAlert("", Messages.NetworkError);
            }
            return _gpa;
        }

        /// <summary>
        /// Returns a fresh copy of the cached schedule. It returns null when nothing is cached or
        /// when the call throws.
        /// </summary>
        public async Task<List<Schedule>> LoadScheduleItems()
        {
            List<Schedule> finalSchedule = null;
            try
            {
                IsLoading = true;
                var schedule = await StudentServicesHelper.sharedHelper().GetStudentSchedule();

                if (schedule != null)
                {
                    // A first element with a non-null MSG is treated as a message rather than
                    // schedule rows. It is shown as an alert and the cached list is left as it
                    // was, so an earlier schedule may still be returned.
                    if(schedule.Any() && schedule[0].MSG!=null)
                    {
                        fireAlert("", schedule[0].MSG.ToString());
                    }
                    else
                    {
                        _scheduleItems = schedule.Cast<Schedule>().ToList();
                    }

                }

                // This is reached with a null cache when no schedule has ever been stored, for
                // example when the service returned null or only a message on the first call.
                if (_scheduleItems == null)
                {
                    IsLoading = false;
                    return null;
                }
                // Callers get their own list, so changes they make to it do not alter
                // _scheduleItems.
                finalSchedule = new List<Schedule>();
                foreach (Schedule item in _scheduleItems)
                {

                    finalSchedule.Add(item);

                }

                IsLoading = false;
            }
            catch (Exception e)
            {
                Crashes.TrackError(e);
                IsLoading = false;
                fireAlert("", Messages.NetworkError);
            }
            return finalSchedule;
        }

        public async Task<String> CalculatGpa(List<CalculateGPAInputModel> calculateGpaInput)
        {
            try
            {
                _calculateGpaOutput = await StudentServicesHelper.sharedHelper().GetGPACalculationSTRING(calculateGpaInput);
            }
            catch (Exception e)
            {
                Crashes.TrackError(e);
                IsLoading = false;
                fireAlert("", Messages.NetworkError);
            }
            return _calculateGpaOutput;
        }

        /// <summary>
        /// Returns true as soon as it finds a character outside '0' to '9', so "85" gives false and
        /// "3.5" gives true at the '.'. Because &amp;&amp; binds tighter than ||, the string
        /// "RemoveEntry" counts only characters below '0'.
        /// </summary>
        public bool IsDigitsOnly(string str)
        {
            foreach (char c in str)
            {
                if (c < '0' || c > '9'  && str != "RemoveEntry")
                { return true; }
            }
            return false;
        }
        /// <summary>
        /// Accepts exactly "RemoveEntry" or a non-blank string made only of digits: "90" passes,
        /// while "" and "9a" fail. A null entry is caught by IsNullOrEmpty before IsDigitsOnly
        /// runs.
        /// </summary>
        public bool IsEntryCorrect(string entry)
        {

            if(entry!= "RemoveEntry")
            {
                if (string.IsNullOrEmpty(entry) ||
                    string.IsNullOrWhiteSpace(entry) ||
                    IsDigitsOnly(entry))
                {
                    return false;
                }
                
            }
            return true;
        }
    }
}
