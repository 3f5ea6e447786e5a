/*
 * Loads the message lists for the inbox, sent and archive tabs and prepares each row for display.
 * GetMassages picks the service from the tab argument and the user type, then replaces InboxItems
 * with the result. It walks the rows with the shared cursor i to set the background, icon,
 * displayed name, section suffix and a whitespace-collapsed body. An empty result sets Text and
 * IsEmpty instead. ArchiveMsgs sends one message to the archive service and raises fireAlert when
 * that call fails.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using CytaRex;
using PELDADOR.Enums;
using PELDADOR.Helpers;
using PELDADOR.Models;
using System.Text.RegularExpressions;
using System.Web;
using CytaRex.Localization;
using Microsoft.AppCenter.Crashes;
using Xamarin.Forms;

namespace CytaRex.ViewModels
{
    class MassagesInboxViewModel : BaseViewModel
    {
        ObservableCollection<Table> _InboxItems;

        public ObservableCollection<Table> InboxItems
        {
            get { return _InboxItems; }
            set { SetProperty(ref _InboxItems, value); }
        }

        /// <summary>
        /// Shared row cursor for every list pass in GetMassages. Each pass advances it once per row,
        /// and GetMassages sets it back to zero at the start of every load.
        /// </summary>
        public int i { get; set; }

        string _Text;
        public string Text
        {
            get { return _Text; }
            set { SetProperty(ref _Text, value); }
        }

        string _Title;

        bool _Visible;
        public bool Visible
        {
            get { return _Visible; }
            set { SetProperty(ref _Visible, value); }
        }

        /// <summary>
        /// GetMassages only ever sets this to true, so a later non-empty load leaves it true.
        /// </summary>
        public bool IsEmpty = false;


        public delegate void FireAlert(string title, string alert);
        public event FireAlert fireAlert;

        /// <summary>
        /// The argument must be "Inbox", "Sent" or "arch". Any other value matches no case and
        /// leaves the list and the flags unchanged. This method is async void, so callers cannot
        /// await it; an exception thrown by a service call is caught here and clears IsLoading.
        /// </summary>
        public async void GetMassages(string InboxType)
        {
            // Reset before the switch because each pass below indexes rows through i while j only
            // counts down.
            i = 0;
            try
            {
            switch (InboxType)
            {
                case "Inbox":
                    // Visible is false for the inbox and sent tabs and true only for the archive
                    // tab.
                    Visible = false;

                    IsLoading = true;
                    // Students use StudentServicesHelper; every other user type uses
                    // EmployeeServiceHelper for the inbox lists.
                    if (UserHelper.sharedHelper().userType == (int)UserType.Student)
                    {

                        // The boolean argument selects archived messages: false here and for the
                        // sent tab, true for the archive tab.
                        var Services = await StudentServicesHelper.sharedHelper().GetInbox("all",false);
                        // A null service reply makes ToList throw ArgumentNullException, which the
                        // outer catch reports and turns into a cleared IsLoading.
                        InboxItems = new ObservableCollection<Table>(Services.ToList());
                    }
                    else
                    {
                        var Services = await EmployeeServiceHelper.sharedHelper().GetInbox("all", false);
                        InboxItems = new ObservableCollection<Table>(Services.ToList());

                    }
                    // Because InboxItems was just rebuilt from the reply, the null test here only
                    // guards the count check.
                    if (InboxItems != null && InboxItems.Count > 0)
                    {
                        // j runs Count times while i climbs from 0 to Count - 1, so every row is
                        // visited once, in list order.
                        for (int j = InboxItems.Count; j != 0; j--)
                        {
                            // A false Status marks the message unread and gives it a solid white
                            // background and the mail2 icon; read messages get the translucent
                            // background and the open-mail icon.
                            if (InboxItems[i].Status == false)
                            {
                                InboxItems[i].Background = "#FFFFFF";
                                InboxItems[i].msgIcon = "mail2";
                            }
                            else
                            {
                                InboxItems[i].Background = "#BFFFFFFF";
                                InboxItems[i].msgIcon = "mail_icon_open";
                            }

                            // Adds a separator after a non-empty section; for example, "A1"
                            // becomes "A1 | ". Each load builds new rows, so the suffix is not
                            // doubled.
                            if (InboxItems[i].SECTION != "" && InboxItems[i].SECTION != null)
                            {
                                InboxItems[i].SECTION = InboxItems[i].SECTION + " | ";

                            }
                            InboxItems[i].NAME = InboxItems[i].SENDER_NAME;
                            // Collapses every run of whitespace, newlines included, into one space
                            // and trims the ends; for example, "Hi\n\n  there " becomes "Hi
                            // there".
                            InboxItems[i].MSG = Regex.Replace(InboxItems[i].MSG, @"\s+", " ").Trim();
                            i++;
                        }

                    }
                    else
                    {
                        Text = LocalInbox.LBLEmpty;
                        IsEmpty = true;
                    }
                    IsLoading = false;
                    break;


                case "Sent":
                    Visible = false;

                    IsLoading = true;
                    if (UserHelper.sharedHelper().userType == (int)UserType.Student)
                    {

                        var Services = await StudentServicesHelper.sharedHelper().GetSentInbox("all", false);
                        InboxItems = new ObservableCollection<Table>(Services.ToList());
                    }
                    else
                    {
                        var Services = await EmployeeServiceHelper.sharedHelper().GetSentInbox("all", false);
                        InboxItems = new ObservableCollection<Table>(Services.ToList());

                    }
                    if (InboxItems != null && InboxItems.Count > 0)
                    {
                        for (int j = InboxItems.Count; j != 0; j--)
                        {
                            // Sent rows show the recipient, falling back to a localized label when
                            // the recipient name is null or empty.
                            if (InboxItems[i].Recipient_Name != "" && InboxItems[i].Recipient_Name != null)
                            {
                                InboxItems[i].NAME = InboxItems[i].Recipient_Name;
                            }
                            else
                            {
                                InboxItems[i].NAME = LocalInbox.LBLRecipientName;

                            }
                            if (InboxItems[i].SECTION != "" && InboxItems[i].SECTION != null)
                            {
                                InboxItems[i].SECTION = InboxItems[i].SECTION + " | ";

                            }
                            InboxItems[i].Background = "#BFFFFFFF";
                            InboxItems[i].msgIcon = "icon_send_mail";
                            InboxItems[i].MSG = Regex.Replace(InboxItems[i].MSG, @"\s+", " ").Trim();
                            i++;
                        }

                    }
                    else
                    {
                        Text = LocalInbox.LBLEmpty;
                        IsEmpty = true;
                    }
                    IsLoading = false;
                    break;

                // Archived rows are always drawn as read, with the sender's name and the open-mail
                // icon.
                case "arch":

                    Visible = true;

                    IsLoading = true;
                    if (UserHelper.sharedHelper().userType == (int)UserType.Student)
                    {

                        var Services = await StudentServicesHelper.sharedHelper().GetInbox("all",true);
                        InboxItems = new ObservableCollection<Table>(Services.ToList());
                    }
                    else
                    {
                        var Services = await EmployeeServiceHelper.sharedHelper().GetInbox("all",true);
                        InboxItems = new ObservableCollection<Table>(Services.ToList());

                    }
                    if (InboxItems != null && InboxItems.Count > 0)
                    {
                        for (int j = InboxItems.Count; j != 0; j--)
                        {

                            InboxItems[i].NAME = InboxItems[i].SENDER_NAME;
                            InboxItems[i].Background = "#BFFFFFFF";
                            InboxItems[i].msgIcon = "mail_icon_open";
                            if (InboxItems[i].SECTION != "" && InboxItems[i].SECTION != null)
                            {
                                InboxItems[i].SECTION = InboxItems[i].SECTION + " | ";

                            }
                            InboxItems[i].MSG = Regex.Replace(InboxItems[i].MSG, @"\s+", " ").Trim();
                            i++;
                        }

                    }
                    else
                    {
                        Text = LocalInbox.LBLEmpty;
                        IsEmpty = true;
                    }
                    IsLoading = false;
                    break;

            }
            }
            catch (Exception e)
            {
                // Any failure during a load is reported to App Center; the list and flags keep
                // whatever state they had reached.
                Crashes.TrackError(e);
                IsLoading = false;
            }

        }

        /// <summary>
        /// Students archive through StudentServicesHelper, and every other user type goes through
        /// DoctorServicesHelper.
        /// </summary>
        public async void ArchiveMsgs(string msgid, string msgtype)
        {

            try
            {
                IsLoading = true;
                if (UserHelper.sharedHelper().userType == (int)UserType.Student)
                {
                    await StudentServicesHelper.sharedHelper().StdArchvieMsg(msgid, msgtype);
                }

                else
                {
                    await DoctorServicesHelper.sharedHelper().DocArchvieMsg(msgid, msgtype);
                }

                IsLoading = false;

            }
            catch (Exception e) {

                Crashes.TrackError(e);
                IsLoading = false;
                // Raised without a null check, so a failed archive needs a fireAlert handler
                // attached.
                fireAlert("", CytaRex.Localization.Messages.NetworkError);
            }
            
        }
    }
}
