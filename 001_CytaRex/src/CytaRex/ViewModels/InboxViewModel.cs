/*
 * Loads the current user's inbox from the student or employee helper, chosen by the shared user
 * type, and prepares each row for display before raising dataLoaded. Archiving a message calls the
 * matching helper and, on a "true" response, reloads the same list. Failures are tracked and
 * reported through fireAlert with the localized network error. LoadInbox instead returns the
 * helper's task for callers that handle the list themselves.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PELDADOR.Enums;
using PELDADOR.Helpers;
using PELDADOR.Models;

namespace CytaRex.ViewModels
{
    public class InboxViewModel : BaseViewModel
    {
        string arhiving;



        public delegate void FireAlert(string title, string alert);
        public event FireAlert fireAlert;

        public delegate void DataLoaded();
        /// <summary>
        /// Raised after LoadInboxAndroid has decorated every row; it is invoked without a null
        /// check, so a subscriber must be attached before a load finishes.
        /// </summary>
        public event DataLoaded dataLoaded;

        List<Table> _InboxItems;
        public List<Table> InboxItems { get => _InboxItems; set =>SetProperty(ref _InboxItems, value); }



        List<CytaRex.Models.MsgReplies> _msgRepliesItems;
        public List<CytaRex.Models.MsgReplies> MsgRepliesItems { get => _msgRepliesItems; set =>SetProperty(ref _msgRepliesItems , value); }

        #region init


        public InboxViewModel()
        {



        }
        #endregion

        /// <summary>
        /// Students are served by the student helper and every other user type, doctors included,
        /// by the employee helper. The "all" filter and isArchive select which list comes back.
        /// </summary>
        public async void LoadInboxAndroid(Boolean isArchive)
        {
            try
            {
                IsLoading = true;
                if (UserHelper.sharedHelper().userType == (int)UserType.Student)
                {
                    InboxItems = await StudentServicesHelper.sharedHelper().GetInbox("all", isArchive);

                }
                else
                    InboxItems = await EmployeeServiceHelper.sharedHelper().GetInbox("all", isArchive);


                foreach (Table item in InboxItems )
                {
                    // Unread rows (Status false) get a different background and icon from read
                    // ones.
                    if (!item.Status)
                    {
                        item.Background = "#4FFFFFFF";
                        item.msgIcon = "inbox_2_icon.png";
                    }

                    else
                    {

                        item.Background = "#80FFFFFF";
                        item.msgIcon = "inbox_details_2_icon";
                    }

                    // Only Msg_Type "P" counts as a non-communication message; any other value,
                    // including null, is treated as communication.
                    if (item.Msg_Type == "P")
                    {
                        item.isCommunicationMsg = false;
                    }
                    else
                    {
                        item.isCommunicationMsg = true;
                    }


                }


                IsLoading = false;
                this.dataLoaded();




            }
            catch (Exception ex)
            {

                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                IsLoading = false;
                this.fireAlert("", CytaRex.Localization.Messages.NetworkError);
            }
        }
        /// <summary>
        /// Non-student users archive through the doctor helper. Only the exact response "true"
        /// counts as success and reloads with the same isArchive flag; anything else shows the
        /// network alert.
        /// </summary>
        public async void ArchiveMsgs(string msgid, string msgtype, Boolean isArchive) {
            try
            {
                IsLoading = true;
                string respons;




                if (UserHelper.sharedHelper().userType == (int)UserType.Student)
                {
                    respons = await StudentServicesHelper.sharedHelper().StdArchvieMsg(msgid, msgtype);
                }
                else
                {
                    respons = await DoctorServicesHelper.sharedHelper().DocArchvieMsg(msgid, msgtype);
                }

                if (respons == "true")

                {
                    this.LoadInboxAndroid(isArchive);
                }
                else {
                    this.fireAlert("", CytaRex.Localization.Messages.NetworkError);

                }
                IsLoading = false;
            }
            catch (Exception ex)
            {
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                IsLoading = false;
                this.fireAlert("", CytaRex.Localization.Messages.NetworkError);
            }

        }

        /// <summary>
        /// The helper's task is returned unawaited, so it reaches the caller as it is. Null is
        /// returned only when starting the call throws.
        /// </summary>
        public Task<List<Table>> LoadInbox(bool isArchive)
        {
            try
            {
                if (UserHelper.sharedHelper().userType == (int)UserType.Student)
                {
                    return StudentServicesHelper.sharedHelper().GetInbox("all", isArchive);
                 
                }
                else
                   return EmployeeServiceHelper.sharedHelper().GetInbox("all", isArchive);
            }
            catch (Exception ex)
            {
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                IsLoading = false;
                this.fireAlert("", CytaRex.Localization.Messages.NetworkError);
            }
            return null;
        }

        /// <summary>
        /// Maps the user type to a one-letter code: "S" for students, "D" for doctors and "E" for
        /// all others. The code goes to the student helper for every user type, and the result is
        /// discarded.
        /// </summary>
        public async void getmsginfo(Table msg)
        {
            string msgtype;
            if (UserHelper.sharedHelper().userType == (int)UserType.Student)
            {
                msgtype = "S";

            }
            else if (UserHelper.sharedHelper().userType == (int)UserType.Doctor)
            {
                msgtype = "D";
            }
            else
            {
                msgtype = "E";
            }


            await StudentServicesHelper.sharedHelper().GetMsgInfo(msg.Msg_ID.ToString(), msg.Msg_Type, msgtype);



        }


        public async void getmsginfoRply(Table msg)
        {
            if (UserHelper.sharedHelper().userType == (int)UserType.Student)
            {

            }
            else if (UserHelper.sharedHelper().userType == (int)UserType.Doctor)
            {

            }
            else
            {

            }



        }

    }
}
