/*
 * Loads two lists of Table rows, circulars and decisions, from EmployeeServiceHelper and shows one
 * of them at a time through bindingList, raising dataChanged on every assignment. Two flags choose
 * what bindingList holds. isCirclesFlag records the selected tab, and isSearchMode picks between
 * the full lists and the date-filtered ones. search checks the typed day, month and year, then
 * fetches both filtered lists, and each fetch replaces bindingList only while its own tab is
 * selected. clearSearch resets the fields and puts the full list for the current tab back. Every
 * failure is sent to AppCenter Crashes and shown through fireAlert with the network error text.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using PELDADOR.Models;
using Xamarin.Essentials;
using CytaRex.Helpers;
using Microsoft.AppCenter.Crashes;
using System.Net.Http;
using CytaRex.Localization;
using PELDADOR.Exceptions;
using Microsoft.AppCenter.Analytics;

namespace CytaRex.ViewModels
{
    public class CircularsAndDecisionsViewModel : BaseViewModel
    {
        /// <summary>
        /// Raised for validation failures with a localized title, and for network failures with an
        /// empty title.
        /// </summary>
        public delegate void FireAlert(string title, string alert);
        public event FireAlert fireAlert;

        /// <summary>
        /// Raised from the bindingList setter after every assignment, whatever SetProperty decided.
        /// </summary>
        public delegate void DataChanged();
        public event DataChanged dataChanged;

       
        ICommand _searchCommand;

        /// <summary>
        /// True from a validated search until clearSearch runs; while it is set, tab switches show
        /// searchCirculars or searchDecisions instead of the full lists.
        /// </summary>
        bool isSearchMode { get; set; }

        public ICommand searchCommand
        {
            get { return _searchCommand; }
            set { SetProperty(ref _searchCommand, value); }
        }

        /// <summary>
        /// Both loads are started without being awaited, so they run side by side. The surrounding
        /// catch only sees exceptions thrown before their first await, and later failures are
        /// handled inside each method.
        /// </summary>
        public CircularsAndDecisionsViewModel()
        {
    
            searchCommand = new Command(search);
            //init setting
            isSearchMode = false;
            try
            {
                getCirculars();
                getDecisions();
            }
            catch(Exception ex)
            {
                Crashes.TrackError(ex);
                IsLoading = false;
            }
          
        }

        /// <summary>
        /// Passes both arguments unchanged to the helper and returns its string result, with
        /// IsLoading set for the length of the call.
        /// </summary>
        public async Task<string> downloadAttachment(string Serial, string tamemGararType)
        {
            IsLoading = true;
            
            var result = await EmployeeServiceHelper.sharedHelper().DownloadCircularsAndDecisionsAttachment(Serial, tamemGararType);

              
            IsLoading = false;
            return result;
        }

        /// <summary>
        /// Raw text typed for the search date; search validates it, and the ForDate methods put it
        /// unchanged into the query string.
        /// </summary>
        string _day;
        string _month;
        string _year;

        public string day
        {
            get { return _day; }
            set { SetProperty(ref _day, value); }
        }

        public string month
        {
            get { return _month; }

            set { SetProperty(ref _month, value); }
        }

        public string year
        {
            get { return _year; }
            set { SetProperty(ref _year, value); }
        }


        List<Table> _decisions;
        public List<Table> decisions {
            get {
                return _decisions;
            }

            set {
                SetProperty(ref _decisions, value);
            }
        }

        List<Table> _circulars;
        public List<Table> circulars {

            get
            {
                return _circulars;
            }

            set
            {
                SetProperty(ref _circulars, value);
            }
        }


        List<Table> searchDecisions { get; set; }
        List<Table> searchCirculars { get; set; }
        /// <summary>
        /// Starts true because getCirculars puts the full circulars list into bindingList, so the
        /// circulars tab is the one shown first.
        /// </summary>
        private bool isCirclesFlag = true;



        List<Table> _bindingList;
        /// <summary>
        /// A dataChanged subscriber has to be attached before the first assignment, since the event
        /// is invoked here without a null check.
        /// </summary>
        public List<Table> bindingList
        {
            get
            {
                return _bindingList;
            }

            set
            {
                SetProperty(ref _bindingList, value);
                dataChanged();
                  
            }
        }

        /// <summary>
        /// A null filter asks for the full list. bindingList is left alone because the circulars
        /// tab is shown first, so decisions appear only once selectDecisionsTab runs.
        /// </summary>
        async Task<bool> getDecisions()
        {
           
            try
            {
                IsLoading = true;
                decisions = await EmployeeServiceHelper.sharedHelper().GetDescisions(null);

                IsLoading = false;
                return true;
            }
            catch(Exception ex)
            {
                Crashes.TrackError(ex);
                IsLoading = false;
                fireAlert("", Messages.NetworkError);
                return false;
            }
        }

        /// <summary>
        /// Shows the full circulars list as soon as it arrives, in line with isCirclesFlag starting
        /// as true.
        /// </summary>
        async Task<bool> getCirculars()
        {
            try
            {
                IsLoading = true;
                circulars = await EmployeeServiceHelper.sharedHelper().GetCirculars(null);
                bindingList = circulars;

                IsLoading = false;
                return true;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                IsLoading = false;
                fireAlert("", Messages.NetworkError);
                return false;
            }
        }

        /// <summary>
        /// The tab is recorded first, so a date search that finishes later updates bindingList only
        /// if this tab is still selected.
        /// </summary>
        public void selectDecisionsTab()
        {
            isCirclesFlag = false;
            if (isSearchMode)
            {
                bindingList = searchDecisions;
                return;
            }
            bindingList = decisions;

        }

        public void selectCircularsTab()
        {
            isCirclesFlag = true;
            if (isSearchMode)
            {
                bindingList = searchCirculars;
                return;
            }
            bindingList = circulars;

        }

        /// <summary>
        /// Builds the filter from the raw text. For day "5", month "3" and year "12" the query is
        /// "s_year=12&amp;s_month=3&amp;s_day=5". The result is always kept in searchDecisions but
        /// reaches bindingList only if the decisions tab is selected when the call returns.
        /// </summary>
        public async Task<bool> getDecisionsforDate()
        {
            try
            {
                IsLoading = true;
                var data = "s_year=" + year + "&s_month=" + month + "&s_day=" + day;
                searchDecisions = await EmployeeServiceHelper.sharedHelper().GetDescisions(data);
                
                if (!isCirclesFlag)
                {
                    bindingList = searchDecisions; 
                }

                IsLoading = false;
                return true;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                IsLoading = false;
                fireAlert("", Messages.NetworkError);
                return false;
            }
        }

        /// <summary>
        /// An empty string returns true, so callers must check for empty text first, as search
        /// does.
        /// </summary>
        bool IsDigitsOnly(string str)
        {
            foreach (char c in str)
            {
                if (c < '0' || c > '9')
                    return false;
            }

            return true;
        }
        /// <summary>
        /// Works like getDecisionsforDate, but its result reaches bindingList only while the
        /// circulars tab is selected.
        /// </summary>
        public async Task<bool> getCircularsforDate()
        {
            try
            {
                IsLoading = true;
              
                var data = "s_year=" + year + "&s_month=" + month + "&s_day=" + day;
                searchCirculars = await EmployeeServiceHelper.sharedHelper().GetCirculars(data);

                if (isCirclesFlag)
                {
                    bindingList = searchCirculars; 
                }
 
                IsLoading = false;
                return true;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                IsLoading = false;
                fireAlert("", Messages.NetworkError);
                return false;
            }
        }

        /// <summary>
        /// Checks run in the order day, month, year. The first failure raises one alert and ends
        /// the method.
        /// </summary>
        public async void search()
        {
            // Search mode is set only once validation passes, so a rejected search leaves tab
            // switches as they were.

            if (day == null || day.Length == 0)
            {
                fireAlert(Messages1.Wrong, LocalCircularsAndDecisionsViewModel.LBLDay);
                return;
            }
            // The digit check runs first; a digit string too long for an int fails to parse and is
            // rejected. Day is only checked against 1-31, not against the
            // month.
            if (!IsDigitsOnly(day) || !Int32.TryParse(day, out var d) || d<1 || d>31 )
            {
                fireAlert(Messages1.Wrong, LocalCircularsAndDecisionsViewModel.LBLDayRev);
                return;
            }
            if (month == null || month.Length == 0)
            {
                fireAlert(Messages1.Wrong, LocalCircularsAndDecisionsViewModel.LBLMonth );
                return;
            }
            if (!IsDigitsOnly(month) || !Int32.TryParse(month, out var m) || m < 1 || m > 12)
            {
                fireAlert(Messages1.Wrong, LocalCircularsAndDecisionsViewModel.LBLMonthRev);
                return;
            }
            if ((year == null || year.Length == 0))
            {
                fireAlert(Messages1.Wrong, LocalCircularsAndDecisionsViewModel.LBLYear);
                return;
            }
            // With digits only, the value cannot be negative, so y == 0 rejects every all-zero
            // text such as "0" or "000".
            if (!IsDigitsOnly(year) || !Int32.TryParse(year, out var y) || y == 0)
            {
                fireAlert(Messages1.Wrong, LocalCircularsAndDecisionsViewModel.LBLYearRev);
                return;
            }

            isSearchMode = true;

            Analytics.TrackEvent("CircularsAndDecisions-View-Search-Action");

            // The decisions fetch finishes before the circulars fetch starts. Each one updates
            // bindingList only for its own tab, so the selected tab ends up with its filtered
            // list.
            await getDecisionsforDate();
            await getCircularsforDate();
        }

        /// <summary>
        /// isSearchMode is turned off, so tab switches after clearing show the full lists.
        /// </summary>
        public void clearSearch()
        {
            isSearchMode = false;

            month = "";
            year = "";
            day = "";

            searchCirculars = null;
            searchDecisions = null;

            // Puts back the full list for whichever tab is selected.
            if (isCirclesFlag)
            {
                bindingList = circulars;
                return;
            }
            bindingList = decisions;
        }
    }
}
