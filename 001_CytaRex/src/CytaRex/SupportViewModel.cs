/*
 * Collects a name, e-mail and message for a contact request and sends them through the
 * public-services helper. The constructor sets all three to empty strings, so a send with
 * untouched fields fails validation rather than passing nulls on. sendMessage reports the first
 * missing field through fireAlert, then posts the message and reports the sent or not-sent result
 * the same way.
 */
using CytaRex.ViewModels;
using PELDADOR.Helpers;
using Microsoft.AppCenter.Crashes;
using CytaRex.Localization;
using CytaRex.Localization.Public;
using System;
using Microsoft.AppCenter.Analytics;

namespace CytaRex
{
    public class SupportViewModel : BaseViewModel
    {
        public delegate void FireAlert(string title, string alert);
        public event FireAlert fireAlert;

        string _name;
        public string name
        {
            get { return _name; }
            set
            {
                SetProperty(ref _name, value);
            }
        }

        string _mail;
        public string mail
        {
            get { return _mail; }
            set
            {
                SetProperty(ref _mail, value);
            }
        }

        string _message;
        public string message
        {
            get { return _message; }
            set
            {
                SetProperty(ref _message, value);
            }
        }

        public SupportViewModel()
        {
            message = "";
            name = "";
            mail = "";
        }

        /// <summary>
        /// Validation stops at the first empty field, so with name and mail both empty only the
        /// name alert is raised. The inner handler covers the network call and shows a
        /// network-error alert, while the outer one only logs failures from the validation alerts.
        /// Being async void, callers cannot await it.
        /// </summary>
        public async void sendMessage()
        {
            try
            {
                if (string.IsNullOrEmpty(name))
                {
                    fireAlert(Messages.Error, LocalSupport.AlertRequiredName);
                    return;
                }

                if (string.IsNullOrEmpty(mail))
                {
                    fireAlert(Messages.Error, LocalSupport.AlertRequiredEmail);
                    return;
                }


                if (string.IsNullOrEmpty(message))
                {
                    fireAlert(Messages.Error, LocalSupport.AlertRequiredMessages);
                    return;
                }



                try
                {
                    // The event is recorded before the call, so it counts every attempt, including
                    // ones that later fail.
                    Analytics.TrackEvent("Support-View-Send-Action");

                    IsLoading = true;
                    bool sent = await PublicServicesHelper.sharedHelper().contactUS(name, mail, message);
                    IsLoading = false;

                    // The title is empty. A false result is shown as not-sent, while an exception
                    // goes to the handler below instead.
                    fireAlert("", sent ? LocalSupport.AlertSent : LocalSupport.AletNotSent);
                }
                catch (Exception e)
                {
                    Crashes.TrackError(e);
                    IsLoading = false;
                    fireAlert("", Messages.NetworkError);
                }
            }
            catch (Exception e)
            {
                Crashes.TrackError(e);
                IsLoading = false;
            }
        }
    }
}
