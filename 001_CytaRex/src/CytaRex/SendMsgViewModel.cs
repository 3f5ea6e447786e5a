/*
 * View model for a message-sending screen. SendMsg() checks that the text is not empty, then the
 * overload picks one of five service calls based on whether a student was supplied, whether
 * isReply is set, and whether the current user is a Doctor. Each call is wrapped by IsLoading
 * true/false with a PropertyChanged raise so the view can show progress. The response string
 * decides which alert fireAlert raises, and a success clears message. fireAlert and
 * PropertyChanged are raised without null checks, so they need subscribers before a send.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using System.Windows.Input;
using PELDADOR.Enums;
using PELDADOR.Helpers;
using PELDADOR.Models;
using CytaRex.Localization;
using CytaRex.ViewModels;
using System.Net.Http;

namespace CytaRex
{
    public class SendMsgViewModel : BaseViewModel,INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raised with a title and a text; the success and failure results pass an empty title.
        /// </summary>
        public event FireAlert fireAlert;


        private Schedule schedule;
        /// <summary>
        /// When set by the two-argument constructor, sends go to this one student, and isReply is
        /// ignored.
        /// </summary>
        private SectionStudent student { get; set; }

        private bool _IsSendMailChked;

        public ICommand sendMsgCommand { get; set; }
        public string message { get;set; }
        public bool isReply { get; set; }
        public string msgId { get; set; }
        public string msgType { get; set; }

        /// <summary>
        /// Sent to the service as the string "1" when checked and "0" otherwise.
        /// </summary>
        public bool IsSendMailChked
        {
            get { return _IsSendMailChked; }
            set { SetProperty(ref _IsSendMailChked, value); }
        }

        public delegate void FireAlert(string title, string alert);

        public SendMsgViewModel(Schedule scheduleP)
        {
            schedule = scheduleP;
        }

        public SendMsgViewModel(SectionStudent _student, Schedule scheduleP)
        {
            student = _student;
            schedule = scheduleP;
        }

        /// <summary>
        /// schedule stays null here, so only the reply branch can succeed. The non-reply branch
        /// throws on schedule.DOCTOR_ID, and the catch turns that into the network error alert.
        /// </summary>
        public SendMsgViewModel()
        {

        }

        public async Task<bool> SendMsg()
        {
            // A null or empty message shows the required-text alert and returns false before any
            // analytics event is tracked.
            if (string.IsNullOrEmpty(message))
            {
                fireAlert.Invoke(Messages.Error, LocalSendDocMsg.AlertRequiredMsg);
                return false;
            }
            Microsoft.AppCenter.Analytics.Analytics.TrackEvent("SendMessage-View-Action");
            return await SendMsg(message);
        }

        public async Task<bool> SendMsg(string msgText)
        {
            #region
            try {
                // Built as an int and concatenated with "" to give the "0"/"1" string the helpers
                // expect.
                var isSendMail = 0;

                if (IsSendMailChked == true)
                { isSendMail = 1; }

                // Every branch below overwrites this value.
                var _resp = "'";
                if (student != null)
                {
                    IsLoading = true;
                    PropertyChanged(this, new PropertyChangedEventArgs("IsLoading"));
                    _resp = await EmployeeServiceHelper.sharedHelper().SendMsgToStudent(schedule.DOCTOR_ID, student.STUDENT_ID, schedule.CRN, schedule.TERM, msgText, isSendMail + "");
                    IsLoading = false;
                    PropertyChanged(this, new PropertyChangedEventArgs("IsLoading"));
                }
                else if (isReply)
                {


                    // Doctors reply through the employee service and everyone else through the
                    // student service; both get the same arguments.
                    if (UserHelper.sharedHelper().userType == (int)UserType.Doctor)
                    {

                        IsLoading = true;
                        PropertyChanged(this, new PropertyChangedEventArgs("IsLoading"));
                        _resp = await EmployeeServiceHelper.sharedHelper().SendReplyMsg(msgId, msgType, msgText, isSendMail + "");
                        IsLoading = false;
                        PropertyChanged(this, new PropertyChangedEventArgs("IsLoading"));
                    }
                    else
                    {

                        IsLoading = true;
                        PropertyChanged(this, new PropertyChangedEventArgs("IsLoading"));
                        _resp = await PELDADOR.Helpers.StudentServicesHelper.sharedHelper().SendReplyMsg(msgId, msgType, msgText, isSendMail + "");
                        IsLoading = false;
                        PropertyChanged(this, new PropertyChangedEventArgs("IsLoading"));
                    }


                }
                else
                {
                    // Non-reply send without a student: addressed by the schedule's doctor, CRN
                    // and term.
                    if (UserHelper.sharedHelper().userType == (int)UserType.Doctor)
                    {

                        IsLoading = true;
                        PropertyChanged(this, new PropertyChangedEventArgs("IsLoading"));
                        _resp = await EmployeeServiceHelper.sharedHelper().SendMsg(schedule.DOCTOR_ID, schedule.CRN, schedule.TERM, msgText, isSendMail + "");
                        IsLoading = false;
                        PropertyChanged(this, new PropertyChangedEventArgs("IsLoading"));
                    }
                    else
                    {

                        IsLoading = true;
                        PropertyChanged(this, new PropertyChangedEventArgs("IsLoading"));
                        _resp = await PELDADOR.Helpers.StudentServicesHelper.sharedHelper().SendMsg(schedule.DOCTOR_ID, schedule.CRN, schedule.TERM, msgText, isSendMail + "");
                        IsLoading = false;
                        PropertyChanged(this, new PropertyChangedEventArgs("IsLoading"));
                    }

                }
                // Success is a substring test, so any response containing "true" counts, for
                // example "true" or a wrapped result holding that text.
                if (_resp.Contains("true"))
                {
                    fireAlert("", LocalSendDocMsg.AlertComfirmation);
                    // Clearing the text means a repeated SendMsg() call fails validation until new
                    // text is entered.
                    message = "";
                    return true;
                }
                else
                {
                    fireAlert("", LocalSendDocMsg.AlertNotComfirmation);
                    return false;
                }
                    
            }
            catch (Exception e)
            {
                Microsoft.AppCenter.Crashes.Crashes.TrackError(e);
                IsLoading = false;
                OnPropertyChanged("IsLoading");
                fireAlert("", Messages.NetworkError);
            }
            // Reached only after the catch, since both outcomes of the response check return
            // earlier.
            return false;
            #endregion
        }



        /// <summary>
        /// Raises the change only when there is at least one subscriber.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

    }

}
