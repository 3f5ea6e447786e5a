/*
 * Backs the contact form: name, mail and message are bound with change notification, and the send
 * command runs sendMessage. sendMessage requires all three fields and shows a busy indicator while
 * the contact request runs. It then reports success or failure in an alert, based on the service's
 * boolean result.
 */
using System;
using System.Windows.Input;
using Microsoft.AppCenter.Analytics;
using CytaRex.Localization.Public;
using CytaRex.Services.Common;
using CytaRex.Services.Public;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace CytaRex.ViewModels.Public
{
    class SupportViewModel : BaseViewModel
    {
        string _name, _mail, _message;
        private ICommand _send;
        private bool _indicatorVisibility;

        public ICommand send
        {
            set
            {
                _send = value;
                OnPropertyChanged("send");
            }
            get
            {
                return _send;
            }
        }

        public bool indicatorVisibility
        {
            set
            {
                _indicatorVisibility = value;
                OnPropertyChanged("indicatorVisibility");
            }
            get
            {
                return _indicatorVisibility;
            }
        }
        public string name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged("name");
            }
        }

        public string mail
        {
            get { return _mail; }
            set
            {
                _mail = value;
                OnPropertyChanged("mail");
            }
        }

        public string message
        {
            get { return _message; }
            set
            {
                _message = value;
                OnPropertyChanged("message");
            }
        }



        public SupportViewModel()
        {
            try
            {
                // The command invokes sendMessage and returns without waiting for it to finish.
                send = new Command(sendMessage);
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        /// <summary>
        /// The checks run in field order and stop at the first empty field, so with both name and
        /// mail empty, only the name alert appears. A whitespace-only value passes, because only
        /// null or empty is rejected, and the mail format is not checked.
        /// </summary>
        public async void sendMessage()
        {
            try
            {
                if (string.IsNullOrEmpty(name))
                {
                    await Application.Current.MainPage.DisplayAlert(Localization.Messages.Error, LocalSupport.AlertRequiredName, Localization.Messages.Ok);
                    return;
                }


                if (string.IsNullOrEmpty(mail))
                {
                    await Application.Current.MainPage.DisplayAlert(Localization.Messages.Error, LocalSupport.AlertRequiredEmail, Localization.Messages.Ok);
                    return;
                }

                if (string.IsNullOrEmpty(message))
                {
                    await Application.Current.MainPage.DisplayAlert(Localization.Messages.Error, LocalSupport.AlertRequiredMessages, Localization.Messages.Ok);
                    return;
                }

                try
                {

                    Analytics.TrackEvent("Support-View-Send-Action");
                    // The indicator appears only after validation passes and is cleared before the
                    // result alert opens.
                    indicatorVisibility = true;

                    var result = await PublicServ.sharedServices().contactUS(name, mail, message);

                    indicatorVisibility = false;


                    // A true result shows the sent text and false shows the not-sent text, both
                    // with an empty title.
                    await Application.Current.MainPage.DisplayAlert("", result ? LocalSupport.AlertSent : LocalSupport.AletNotSent, Localization.Messages.Ok);

                }
                catch (Exception ex)
                {
                    ExceptionHandler.ExcCatch(ex);
                    // Clearing the indicator in both catch blocks keeps it from staying visible
                    // when the request throws.
                    indicatorVisibility = false;

                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                indicatorVisibility = false;

            }
        }
    }
}
