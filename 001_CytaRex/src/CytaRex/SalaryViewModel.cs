/*
 * Collects an email address and a whom value and sends them through the employee service's
 * SubmitSalary call when sendCommand runs. Input is checked in order: email present, email
 * matching the pattern, whom present. The first failure raises fireAlert and stops. The service's
 * boolean result picks a success or failure alert, and success clears both fields. Exceptions are
 * logged with App Center and reported as a network error.
 */
using System;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Web;

using Xamarin.Forms;

using PELDADOR.Helpers;
using PELDADOR.Models;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using CytaRex.Localization;
using CytaRex.Localization.Employee;
using CytaRex.ViewModels;

namespace CytaRex
{
    public class SalaryViewModel : BaseViewModel
    {
        #region Fire-Alert
        public delegate void FireAlert(string title, string alert);
        public event FireAlert fireAlert;
        #endregion
        public SalaryViewModel()
        {
            // Binds the command to SubmitSalary. Because that method is async void, Execute
            // returns before the request ends.
            sendCommand = new Command(SubmitSalary);
        }

        private string _email;
        public string email
        {
            get { return _email; }
            set
            {
                SetProperty(ref _email, value);
            }
        }

        private string _whom;
        public string whom
        {
            get { return _whom; }
            set
            {
                SetProperty(ref _whom, value);
            }
        }

        public System.Windows.Input.ICommand sendCommand { get; set; }
        public async void SubmitSalary()
        {

            if (string.IsNullOrEmpty(email))
            {
                fireAlert(Messages.Error, LocalSalary.AlertRequiredEmail);
                return;
            }

            string MatchEmailPattern = @"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,})+)$";
            if (!Regex.Match(email, MatchEmailPattern).Success)
            {
                fireAlert(Messages.Error, LocalSalary.AlertIncorrectEmail);
                return;
            }

            if (string.IsNullOrEmpty(whom))
            {
                fireAlert(Messages.Error, LocalSalary.AlertRequiredSite);
                return;
            }

            // Set only after validation passes, so a rejected form never shows loading.
            IsLoading = true;

            try
            {
                Analytics.TrackEvent("Salary-View-Submit-Action");
                var result = await EmployeeServiceHelper.sharedHelper().SubmitSalary(email, whom);
                if (result)
                {
                    fireAlert(Messages.Error, LocalSalary.AlertSalaySent);
                    // Cleared only on success, so a failed send keeps the input for another try.
                    email = "";
                    whom = "";
                }
                else
                {
                    fireAlert(Messages.Error, LocalSalary.AlertSalaryNotSent);
                }

                IsLoading = false;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                IsLoading = false;
                fireAlert("", Messages.NetworkError);
            }
        }
    }
}
