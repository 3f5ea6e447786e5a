/*
 * Fetches one message's details and replies for a detail page. getmsginfo maps the current user
 * type to a one-letter code, queries the message service, and stores the info rows and the
 * replies. It then copies the first info row into the sender, body, date and section properties
 * that the page binds to. CopyTextMsg copies a tapped label's text to the clipboard through a
 * platform service.
 */
using Microsoft.AppCenter.Crashes;
using CytaRex.Interfaces;
using CytaRex.Models;
using System;
using System.Collections.Generic;
using System.Globalization;
using Xamarin.Forms;
using CytaRex.Localization;
using PELDADOR.Enums;
using PELDADOR.Helpers;
using PELDADOR.Models;
using System.Threading.Tasks;

namespace CytaRex.ViewModels
{
    class MessagesDetailsViewModel : BaseViewModel
    {



        List<MsgReplies> _MsgReplies;

        public List<MsgReplies> MsgRepliesItems
        {
            get { return _MsgReplies; }
            set { SetProperty(ref _MsgReplies, value); }
        }

        List<MsgInfo> _MsgInfo;

        public List<MsgInfo> MsgInfo
        {
            get { return _MsgInfo; }
            set { SetProperty(ref _MsgInfo, value); }
        }


        string _Msg_SenderName;

        public string Msg_SenderName
        {
            get { return _Msg_SenderName; }
            set { SetProperty(ref _Msg_SenderName, value); }
        }
        string _Msg_content;

        public string Msg_content
        {
            get { return _Msg_content; }
            set { SetProperty(ref _Msg_content, value); }
        }

        string _Msg_date;

        public string Msg_date
        {
            get { return _Msg_date; }
            set { SetProperty(ref _Msg_date, value); }
        }

        string _Msg_section;

        public string Msg_section
        {
            get { return _Msg_section; }
            set { SetProperty(ref _Msg_section, value); }
        }

        public MessagesDetailsViewModel()
        {
        }

        public async Task getmsginfo(Table msg)
        {
            string usertype;
            // Students map to "S" and doctors to "D"; every other user type is sent as "E".
            if (UserHelper.sharedHelper().userType == (int)UserType.Student)
            {
                usertype = "S";
            }
            else if (UserHelper.sharedHelper().userType == (int)UserType.Doctor)
            {
                usertype = "D";
            }
            else
            {
                usertype = "E";
            }

            IsLoading = true;

            await StudentServicesHelper.sharedHelper().GetMsgInfo(msg.Msg_ID.ToString(), msg.Msg_Type, usertype);
            // Only this second call's reply feeds the properties below; its Table becomes MsgInfo
            // and its Replies become MsgRepliesItems.
            InboxMsgsModel result= await StudentServicesHelper.sharedHelper().GetMsgInforRply(msg.Msg_ID.ToString(), msg.Msg_Type, usertype);

            IsLoading = false;
           
                MsgInfo = result.Table;
                MsgRepliesItems = result.Replies;
           
            // Only the first info row is displayed; when there are no rows, the header properties
            // keep their previous values.
            if (MsgInfo.Count > 0)
            {
               
                // An empty sender name leaves Msg_SenderName unchanged rather than blanking it.
                if (!string.IsNullOrEmpty(MsgInfo[0].SENDER_NAME))
                {

                    Msg_SenderName = MsgInfo[0].SENDER_NAME;
                }

                Msg_content =MsgInfo[0].MSG;
                // The invariant culture keeps the date format the same whatever the device
                // language is.
                Msg_date = MsgInfo[0].Sent_Date.ToString(CultureInfo.InvariantCulture);
                // Joins section and course; for example, "A1" and "Math" give "A1 | Math".
                Msg_section = MsgInfo[0].SECTION + " | " + MsgInfo[0].COURSE;

            }

        }

        /// <summary>
        /// The sender must be a Label, because the cast throws for any other control.
        /// </summary>
        void CopyTextMsg(object sender, EventArgs e)
        {
            String txt = ((Label)sender).Text;

            DependencyService.Get<ICopyClipBoard>().CopyToClipboard(txt);

        }
    }
}
