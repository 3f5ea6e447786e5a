/*
 * Loads an employee's personal and work details from EmployeeServiceHelper into personalInfo and
 * workInfo, and sends edited fields back. GetEmployeeInfo starts both loads without awaiting them.
 * Each load reports that it has finished through its own event, and reports a failure through
 * AppCenter Crashes and fireAlert. EditpersonalInfo and EditWorkInfo read the first row of their
 * list and validate the required fields with regular expressions before calling the service. They
 * alert and return false on the first failed check, on a refusal from the service or on an
 * exception, so both expect their list to be loaded with at least one row.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PELDADOR.Models;
using System.Text.RegularExpressions;
using CytaRex.Localization;
using CytaRex.Localization.Employee;
using PELDADOR.Exceptions;
using Microsoft.AppCenter.Crashes;
using System.Net.Http;
using CytaRex.Views;
using Xamarin.Forms.Internals;
using Xamarin.Forms;
using Microsoft.AppCenter.Analytics;

namespace CytaRex.ViewModels
{
    public class EmployeeInfoViewModel  : BaseViewModel
    {
        /// <summary>
        /// Every alert raised here has an empty title; the message is a localized validation,
        /// confirmation or network error text.
        /// </summary>
        public delegate void FireAlert(string title, string alert);
        public event FireAlert fireAlert;

        public delegate void DataChanged();
        /// <summary>
        /// Raised after the matching list has been assigned, so handlers can read it directly. A
        /// subscriber is needed before a load finishes, since these events are invoked without a
        /// null check.
        /// </summary>
        public event DataChanged WorkDataChangedEvent;
        public event DataChanged personalDataChangedEvent;

        List<Table> _personalInfo;
        public List<Table> personalInfo
        {
            get
            {
                return _personalInfo;
            }

            set
            {
                SetProperty(ref _personalInfo, value);
            }
        }
        

        List<Table> _workInfo;

        public List<Table> workInfo
        {
            get
            {
                return _workInfo;
            }

            set
            {
                SetProperty(ref _workInfo, value);
            }
        }

        bool _IsEnabledPersonal;
        bool _IsEnabledWork;
        
        public bool IsEnabledPersonal {
            get
            {
                return _IsEnabledPersonal;
            }

            set
            {
                SetProperty(ref _IsEnabledPersonal, value);
            }
        }

        public bool IsEnabledWork
        {
            get
            {
                return _IsEnabledWork;
            }

            set
            {
                SetProperty(ref _IsEnabledWork, value);
            }
        }

        /// <summary>
        /// Both loaders are async void and return at their first await. IsLoading is therefore
        /// reset as soon as the requests have started, not when the data arrives.
        /// </summary>
        public void GetEmployeeInfo()
        {
     
            try
            {
            IsLoading = true;
           
            getpersonalInfo();
            getworkInfo();
                IsLoading = false;
            }
            catch(Exception ex)
            {
                Crashes.TrackError(ex);
                IsLoading = false;
            }
        }

        /// <summary>
        /// Exceptions have to be caught here, because an async void method cannot hand them back to
        /// GetEmployeeInfo.
        /// </summary>
        private async void getpersonalInfo()
        {
           
            try
            {
                personalInfo = await EmployeeServiceHelper.sharedHelper().GetPersonalInfo();
                personalDataChangedEvent();
            }
            catch(Exception ex)
            {
                Crashes.TrackError(ex);
                fireAlert("", Messages.NetworkError);
            }
        }

        private async void getworkInfo()
        {
            
            try
            {
                workInfo = await EmployeeServiceHelper.sharedHelper().GetWorkInfo();
               WorkDataChangedEvent();
            }
            catch(Exception ex)
            {
                Crashes.TrackError(ex);
                fireAlert("", Messages.NetworkError);
            }


         }

        /// <summary>
        /// Checks phone, then mobile, then alternate email, and stops at the first failure. The
        /// phone and mobile values are matched untrimmed and trimmed only when sent.
        /// </summary>
        public async Task<bool> EditpersonalInfo()
        {
            //Validation
            if (string.IsNullOrEmpty(personalInfo[0].PHONENO))
            {
                fireAlert("", LocalEmployeeInfo.AlertRequiredPhone);
                return false;
            }
            else
            {
                // The pattern has no start anchor, so it only needs the text to end in one or more
                // digits: "ab12" passes and "12ab" fails.
                if (!Regex.Match(personalInfo[0].PHONENO, @"[0-9]+$").Success)
                {
                    fireAlert("", LocalEmployeeInfo.AlertIncorrectPhone);
                    return false;
                }
            }

            if (string.IsNullOrEmpty(personalInfo[0].MOBILENO))
            {
                fireAlert("", LocalEmployeeInfo.AlertRequiredMobile);
                return false;
            }
            else
            {
                if (!Regex.Match(personalInfo[0].MOBILENO, @"[0-9]+$").Success)
                {
                    fireAlert("", LocalEmployeeInfo.AlertIncorrectMobile);
                    return false;
                }

            }

            if (string.IsNullOrEmpty(personalInfo[0].ALTEMAIL))
            {
                fireAlert("", LocalEmployeeInfo.AlertRequiredEmail);
                return false;
            }
            if (!Regex.Match(personalInfo[0].ALTEMAIL, @"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,})+)$").Success)
            {
                fireAlert("", LocalEmployeeInfo.AlertIncorrectEmail);
                return false;
            }

            try
            {
                try
                {
                    IsLoading = true;
                    // CITY, NEIGHBORHOOD and STREET are sent as empty strings when missing.
                    var isAlowedToEdit = await EmployeeServiceHelper.sharedHelper().EditPersonalInfo(string.IsNullOrEmpty(personalInfo[0].CITY) ? "" : personalInfo[0].CITY.Trim()
                        , string.IsNullOrEmpty(personalInfo[0].NEIGHBORHOOD)?"":personalInfo[0].NEIGHBORHOOD.Trim()
                        , string.IsNullOrEmpty(personalInfo[0].STREET) ? "" : personalInfo[0].STREET.Trim(), personalInfo[0].PHONENO.Trim()
                        , personalInfo[0].MOBILENO.Trim(), personalInfo[0].ALTEMAIL.Trim());
                    IsLoading = false;
                    // The service's answer decides the result: true shows the update confirmation,
                    // false shows the network error, and the method returns that same value.
                    if (isAlowedToEdit)
                    {
                        fireAlert("", LocalEmployeeInfo.AlertUpdateDataComfirm);
                        return true;
                    }
                    else
                    {
                        fireAlert("",Messages. NetworkError);
                        return false;
                    }

                }
                catch (Exception)
                {
                    // Any failure during the call turns off loading and reports a network error;
                    // this handler does not send it to Crashes.
                    IsLoading = false;
                    fireAlert("", Messages.NetworkError);
                    return false;

                }
            }
            catch (PPException)
            {
                IsLoading = false;
                return false;
            }
        }

        /// <summary>
        /// Uses the same end-in-digits and email patterns as the personal edit, but trims WORKPHONE
        /// and EMAIL before matching them.
        /// </summary>
        public async Task<bool> EditWorkInfo()
        {
            //Validation
            

            if (string.IsNullOrEmpty(workInfo[0].WORKPHONE) ) 
            {
                fireAlert("", LocalEmployeeInfo.AlertٌRequiredWorkPhoneNo);
                return false;
            }
            else
            {
                if (!Regex.Match(workInfo[0].WORKPHONE.Trim(), @"[0-9]+$").Success)
                {
                    fireAlert("", LocalEmployeeInfo.AlertIncorrectWorkPhoneNo);
                    return false;
                }
            }

            // EMAIL is checked for null before it is trimmed.
            if (string.IsNullOrEmpty(workInfo[0].EMAIL?.Trim()))
            {
                fireAlert("", LocalEmployeeInfo.AlertRequiredEmail);
                return false;
            }
            if (!Regex.Match(workInfo[0].EMAIL.Trim(), @"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,})+)$").Success)
            {
                fireAlert("", LocalEmployeeInfo.AlertIncorrectEmail);
                return false;

            }
            try
            {
                IsLoading = true;
                // WORKPHONE and EMAIL are sent as stored, not in the trimmed form used for
                // validation.
                var isAlowedToEdit = await EmployeeServiceHelper.sharedHelper().EditWordInfo(workInfo[0].WORKPHONE,workInfo[0].EMAIL);
                IsLoading = false;


                // Returns the service's answer; a refusal is shown like a network failure.
                if (!isAlowedToEdit)
                {
                    fireAlert("", Messages.NetworkError);
                }
                return isAlowedToEdit;
            }
            catch(Exception ex)
            {
                Crashes.TrackError(ex);
                IsLoading = false;
                fireAlert("", Messages.NetworkError);
                return false;
            }
        }
    }
}
