/*
 * Shows one inbox message with its replies and lets the user answer it. The constructor stores the
 * message type and id and starts getmsginfo. getmsginfo asks StudentServ for the message, passing
 * a one-letter code for the current user type. It copies the first row into the display properties
 * and the replies into MsgRepliesItems. The SendMsg command hands the typed text to a
 * SendMessageViewModel set up as a reply, and on success reloads the message and clears the input.
 */
using Microsoft.AppCenter.Analytics;
using CytaRex.Models.Academic;
using CytaRex.Models.Academic.Doctor;
using CytaRex.Models.Academic.Student;
using CytaRex.Models.Common;
using CytaRex.Services.Academic.Doctor;
using CytaRex.Services.Academic.Student;
using CytaRex.Services.Common;
using CytaRex.Services.Employee;
using CytaRex.ViewModels.Common;
using CytaRex.Views;
using CytaRex.Views.Employee;
using PELDADOR.Enums;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CytaRex.ViewModels.Academic
{
    class MessageDetailsViewModel : BaseViewModel
    {
        List<InboxMsgRepliesModel> _MsgReplies;
        public List<InboxMsgRepliesModel> MsgRepliesItems
        {
            get => _MsgReplies;
            set
            {
                _MsgReplies = value;
                OnPropertyChanged("MsgRepliesItems");

            }
        }
        List<InboxModel> _MsgInfo;
        public List<InboxModel> MsgInfo
        {
            get => _MsgInfo;
            set
            {
                _MsgInfo = value;
                OnPropertyChanged("MsgInfo");
            }
        }
        public ICommand SendMsg
        {
            get
            {
                try
                {
                    return new Command(() =>
                    {
                        SendReply();
                    });
                }
                catch (Exception ex)
                {
                    ExceptionHandler.ExcCatch(ex);

                    return null;
                }
            }
        }
        bool _IsLoading;
        public bool IsLoading
        {
            get => _IsLoading;
            set
            {
                _IsLoading = value;
                OnPropertyChanged("IsLoading");
            }
        }
        string _section;
        public string Section
        {
            get => _section;
            set
            {
                _section = value;
                OnPropertyChanged("Section");
            }
        }
        string _msgType;
        public string MsgType
        {
            get => _msgType;
            set
            {
                _msgType = value;
                OnPropertyChanged("MsgType");
            }
        }
        string _msgContents;
        public string MsgContent
        {
            get => _msgContents;
            set
            {
                _msgContents = value;
                OnPropertyChanged("MsgContent");
            }
        }
        string _sentDate;
        public string SentDate
        {
            get => _sentDate;
            set
            {
                _sentDate = value;
                OnPropertyChanged("SentDate");
            }
        }

        string _senderName;
        public string SenderName
        {
            get => _senderName;
            set
            {
                _senderName = value;
                OnPropertyChanged("SenderName");
            }
        }

        string _msgID;
        public string MsgID
        {
            get => _msgID;
            set
            {
                _msgID = value;
                OnPropertyChanged("MsgID");
            }
        }

        string _message;
        public string message
        {
            get => _message;
            set
            {
                _message = value;
                OnPropertyChanged("message");
            }
        }

        public string labelCount { get; set; }

        /// <summary>
        /// The helper gets no schedule or student, so its SendReply takes the isReply branch and
        /// chooses the service by user type. IsSendMailChked is forced on, which sends the mail
        /// flag as 1. getmsginfo is started without being awaited, so message is cleared before the
        /// reload finishes.
        /// </summary>
        public async void SendReply()
        {
            try
            {
                SendMessageViewModel objMgr = new SendMessageViewModel();
                objMgr.isReply = true;
                objMgr.msgId = MsgID;
                objMgr.msgType = MsgType;
                objMgr.message = message;



                objMgr.IsSendMailChked = true;
                bool result = await objMgr.Reply();
                if (result)
                {
                    getmsginfo(MsgType, MsgID);
                    message = "";

                    // Reached only after a successful reply.
                    baseView.RequestAppReview();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        /// <summary>
        /// Used only to request an app review after a successful reply.
        /// </summary>
        BaseView baseView = new BaseView();
        /// <summary>
        /// getmsginfo is not awaited, so the view model is returned while the message is still
        /// loading, with IsLoading true.
        /// </summary>
        public MessageDetailsViewModel(string msgType, string msgID)
        {

            try
            {
                MsgType = msgType;
                MsgID = msgID;
                getmsginfo(msgType, msgID);
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        public async Task getmsginfo(string msgType, string msgID)
        {
            try
            {
                IsLoading = true;
                string print;
                // Maps the user type to a code for the service: S for a student, D for a doctor,
                // and E for any other type.
                if (UserServices.sharedHelper().userType == (int)UserType.Student)
                {
                    print = "S";
                }
                else if (UserServices.sharedHelper().userType == (int)UserType.Doctor)
                {
                    print = "D";
                }
                else
                {
                    print = "E";
                }
                // A null id is sent as an empty string. A null response leaves both lists null and
                // skips the copying below.
                InboxMsgsModel SchedulesList = await Services.Academic.Student.StudentServ.sharedHelper().GetMsgInforRply(msgID ?? "", msgType, print);
                MsgInfo = SchedulesList?.Table;
                MsgRepliesItems = SchedulesList?.Replies;
                if (MsgInfo?.Count > 0)
                {

                    // A null or empty sender name leaves the previous SenderName in place.
                    if (!string.IsNullOrEmpty(MsgInfo[0].SENDER_NAME))
                        SenderName = MsgInfo[0].SENDER_NAME;
                    MsgContent = MsgInfo[0].MSG;
                    // Sent_Date is parsed with invariant culture and shown in the current
                    // culture's "g" format, a short date followed by a short time. An unparsable
                    // value throws to the catch.
                    SentDate = DateTime.Parse(MsgInfo[0].Sent_Date, CultureInfo.InvariantCulture).ToString("g");
                    // Shown as section, then course; for example, section 2 of MATH101 gives "2 |
                    // MATH101".
                    Section = MsgInfo[0].SECTION + " | " + MsgInfo[0].COURSE;
                    
                }
                
                // Not reached when an exception is thrown; the catch below then clears IsLoading.
                IsLoading = false;
            }

            catch (Exception ex)
            {
                IsLoading = false;
                ExceptionHandler.ExcCatch(ex);
            }
        }
    }
}
