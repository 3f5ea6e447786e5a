/*
 * Loads a user's message list for one of three tabs (received, sent or archived) and prepares each
 * item for display. The service is chosen by user type: students use StudentServ and everyone else
 * uses DoctorServ. GetMessages clears the list, fetches from that service, and runs the tab's
 * handler to fill display fields in place. InboxType holds the current tab. The tab commands
 * change it, swap the two button styles and reload, while RefreshComand and sendToArchBtn reload
 * whichever tab is current. LoadingFrameVisable and HideEmptyView are raised and lowered around
 * every load.
 */
using CytaRex.Localization.Academic;
using CytaRex.Localization;
using CytaRex.Models.Common;
using CytaRex.Services.Academic.Doctor;
using CytaRex.Services.Academic.Student;
using CytaRex.Services.Common;
using CytaRex.Views.Academic;
using PELDADOR.Enums;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace CytaRex.ViewModels.Academic
{
    internal class MessagesInboxViewModel : BaseViewModel
    {
        #region Binding Properties

        ObservableCollection<InboxModel> _InboxItems;
        /// <summary>
        /// Replaced wholesale on every load and set to null first, so the old list disappears while
        /// the new one is fetched.
        /// </summary>
        public ObservableCollection<InboxModel> InboxItems
        {
            get => _InboxItems;
            set
            {
                _InboxItems = value;
                OnPropertyChanged(nameof(InboxItems));
            }
        }


        /// <summary>
        /// Starts true, so isRefreshing reads true until RefreshComand finishes once; only that
        /// method's finally block sets it false.
        /// </summary>
        bool _isRefreshing = true;
        public ICommand refreshCommand { get; }


        Style _messagesBtnStyle;
        /// <summary>
        /// The Inbox tab gets PrimaryButton and Sent gets WhiteButton. Switching to Sent swaps
        /// them, and switching to archive sets both to WhiteButton.
        /// </summary>
        public Style messagesBtnStyle
        {
            get => _messagesBtnStyle;
            set
            {
                _messagesBtnStyle = value;
                OnPropertyChanged(nameof(messagesBtnStyle));
            }
        }

        Style _sentMessagesBtnStyle;
        public Style sentMessagesBtnStyle
        {
            get => _sentMessagesBtnStyle;
            set
            {
                _sentMessagesBtnStyle = value;
                OnPropertyChanged(nameof(sentMessagesBtnStyle));
            }
        }

        bool _LoadingFrameVisable;
        /// <summary>
        /// True while GetMessages or ArchiveMsgs is running; GetMessages lowers it on both success
        /// and failure.
        /// </summary>
        public bool LoadingFrameVisable
        {
            get => _LoadingFrameVisable;
            set
            {
                _LoadingFrameVisable = value;
                OnPropertyChanged(nameof(LoadingFrameVisable));
            }
        }

        bool _HideEmptyView;
        /// <summary>
        /// False while a load runs and true once it ends or fails, so the empty view can only show
        /// after a load attempt.
        /// </summary>
        public bool HideEmptyView
        {
            get => _HideEmptyView;
            set
            {
                _HideEmptyView = value;
                OnPropertyChanged(nameof(HideEmptyView));
            }
        }
        /// <summary>
        /// Bound with an InboxModel parameter, which is handed to sendToArchBtn.
        /// </summary>
        public ICommand SendToArch { get; set; }

        public ICommand ArchifBar { get; set; }
        public ICommand MessagesBtn { get; set; }
        public ICommand SentMessagesBtn { get; set; }
        public ICommand InboxListCommand { get; set; }

        #endregion

        #region Variables
        public bool isRefreshing
        {
            get => _isRefreshing;
            set
            {
                _isRefreshing = value;
                OnPropertyChanged(nameof(isRefreshing));
            }
        }

        /// <summary>
        /// Takes "Inbox", "Sent" or "arch"; GetMessages ignores any other value. The constructor
        /// does not set it, and each tab command checks the current value before acting, so none of
        /// them does anything while it is null.
        /// </summary>
        public string InboxType { get; set; }


        InboxModel _messageDetailes;

        /// <summary>
        /// The setter only stores the value and raises no change notification.
        /// </summary>
        public InboxModel messageDetailes
        {
            get => _messageDetailes;
            set
            {
                if (_messageDetailes != value)
                    _messageDetailes = value;

            }
        }

        #endregion

        //Selected Tag 
        public Command SelectedTagChangedCommand
        {
            // Every read builds a new Command. The parameter is cast to InboxModel, and its id (as
            // a string) and type go to MsgDetails.
            get
            {
                //To commands are support for passing in parameters
                return new Command(sender =>
                {
                    InboxModel x = sender as InboxModel;
                    MsgDetails(x.Msg_ID.ToString(), x.Msg_Type);

                });
            }
        }

        /// <summary>
        /// MassageDetailsView receives the type first, then the id, which is the reverse of this
        /// method's parameter order. Being async void, it returns to the command before the push
        /// finishes.
        /// </summary>
        public async void MsgDetails(string msgid, string msgtype)
        {
            try
            {
                await Shell.Current.Navigation.PushAsync(new MassageDetailsView(msgtype, msgid));
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        /// <summary>
        /// The starting styles match the Inbox tab.
        /// </summary>
        public MessagesInboxViewModel()
        {
            try
            {
                messagesBtnStyle = (Style)XamarinApplication.Current.Resources["PrimaryButton"];
                sentMessagesBtnStyle = (Style)XamarinApplication.Current.Resources["WhiteButton"];

                // SendToArch is the only typed command; the others take no parameter.
                refreshCommand = new Command(RefreshComand);
                SendToArch = new Command<InboxModel>(sendToArchBtn);
                ArchifBar = new Command(archifBarBtn);
                MessagesBtn = new Command(messagesBtn);
                SentMessagesBtn = new Command(sentMessagesBtn);
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        /// <summary>
        /// The parameter shadows the InboxType property. RefreshComand and the tab commands pass
        /// the property's current value. A value matching no case leaves InboxItems null and still
        /// ends the loading state.
        /// </summary>
        public async Task GetMessages(string InboxType)
        {
            try
            {
                LoadingFrameVisable = true;
                HideEmptyView = false;
                // Clearing the list first means a failed fetch leaves it null rather than showing
                // the previous tab's items.
                InboxItems = null;
                switch (InboxType)
                {
                    #region Messages
                    case "Inbox":
                        if (UserServices.sharedHelper().userType == (int)UserType.Student)
                        {
                            // The received and archived tabs both call GetInbox with "all"; only
                            // the boolean differs (false here, true for archive). The Sent tab
                            // uses GetSentInbox instead.
                            List<InboxModel> inbox = await StudentServ.sharedHelper().GetInbox("all", false);
                            // A null list from the service throws on ToList, which jumps to the
                            // catch and leaves InboxItems null.
                            InboxItems = new ObservableCollection<InboxModel>(inbox.ToList());
                            InboxHandler();
                        }
                        else
                        {
                            List<InboxModel> inbox = await DoctorServ.sharedHelper().GetInbox("all", false);
                            InboxItems = new ObservableCollection<InboxModel>(inbox.ToList());
                            InboxHandler();
                        }
                        // The setter's own notification fired before InboxHandler rewrote the
                        // items, so this raises InboxItems again after they have been changed.
                        OnPropertyChanged(nameof(InboxItems));
                        break;
                    #endregion

                    #region Sent
                    case "Sent":
                        if (UserServices.sharedHelper().userType == (int)UserType.Student)
                        {
                            List<InboxModel> sentInbox = await StudentServ.sharedHelper().GetSentInbox("all", false);
                            InboxItems = new ObservableCollection<InboxModel>(sentInbox.ToList());
                            SentHandler();
                        }
                        else
                        {
                            List<InboxModel> sentInbox = await DoctorServ.sharedHelper().GetSentInbox("all", false);
                            InboxItems = new ObservableCollection<InboxModel>(sentInbox.ToList());
                            SentHandler();
                        }
                        OnPropertyChanged(nameof(InboxItems));
                        break;
                    #endregion

                    #region Archieve
                    case "arch":
                        List<InboxModel> archive = null;

                        if (UserServices.sharedHelper().userType == (int)UserType.Student)
                        {
                            archive = await StudentServ.sharedHelper().GetInbox("all", true);
                            InboxItems = new ObservableCollection<InboxModel>(archive.ToList());
                            // The archive tab reuses the received-message layout but with swipe
                            // turned off, so archived items cannot be swiped to SendToArch again.
                            ArchHandler();
                        }
                        else
                        {
                            archive = await DoctorServ.sharedHelper().GetInbox("all", true);
                            InboxItems = new ObservableCollection<InboxModel>(archive.ToList());
                            ArchHandler();
                        }

                        OnPropertyChanged(nameof(InboxItems));
                        break;
                        #endregion
                }
                // Skipped when an exception is thrown; the catch below then hides the loading
                // frame and shows the empty view.
                LoadingFrameVisable = false;
                HideEmptyView = true;
            }
            catch (Exception ex)
            {
                // Mirrors the normal ending so the loading frame does not stay up after a failure.
                LoadingFrameVisable = false;
                HideEmptyView = true;
                ExceptionHandler.ExcCatch(ex);
            }
        }

        /// <summary>
        /// Archives one message; sendToArchBtn awaits it before reloading.
        /// </summary>
        public async Task ArchiveMsgs(string msgid, string msgtype)
        {
            // Errors are handed to ExceptionHandler and not rethrown. sendToArchBtn therefore goes
            // on to reload either way, and that reload lowers the loading frame.
            try
            {
                LoadingFrameVisable = true;
                if (UserServices.sharedHelper().userType == (int)UserType.Student)
                {
                    await StudentServ.sharedHelper().StdArchvieMsg(msgid, msgtype);
                }
                else
                {
                    await DoctorServ.sharedHelper().DocArchvieMsg(msgid, msgtype);
                }
                LoadingFrameVisable = false;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        #region Handlers

        /// <summary>
        /// Changes each received item in place: it shows the inbox layout, enables swipe, sets the
        /// unread flag, copies SENDER_NAME into NAME, and normalises the date and text.
        /// </summary>
        private void InboxHandler()
        {
            try
            {
                if (InboxItems != null)
                {
                    if (InboxItems.Count > 0)
                    {
                        foreach (InboxModel item in InboxItems)
                        {
                            item.sentVisible = false;
                            item.inboxVisible = true;
                            item.swipEnabled = true;
                            // The date is parsed with the invariant culture and rewritten with the
                            // current culture's short date-and-time pattern "g". A parse failure
                            // stops the loop, so later items keep their raw dates.
                            item.Sent_Date = DateTime.Parse(item.Sent_Date, System.Globalization.CultureInfo.InvariantCulture).ToString("g");
                            // Both a null Status and false count as unread; only true marks the
                            // item read.
                            if (!(item.Status == true))
                            {
                                item.isUnread = true;
                            }
                            else
                            {
                                item.isUnread = false;
                            }

                            if (item.SECTION != "" && item.SECTION != null)
                            {
                                item.SECTION = item.SECTION + "";
                            }
                            item.NAME = item.SENDER_NAME;
                            // Collapses every run of whitespace, including line breaks, to one
                            // space and trims the ends, so "Hi\n\n  there " becomes "Hi there".
                            item.MSG = Regex.Replace(item.MSG, @"\s+", " ").Trim();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }
        /// <summary>
        /// Prepares sent items. It shows the sent layout, disables swipe, and fills NAME from the
        /// recipient.
        /// </summary>
        private void SentHandler()
        {
            try
            {
                if (InboxItems != null)
                {
                    if (InboxItems.Count > 0)
                    {
                        foreach (InboxModel item in InboxItems)
                        {
                            item.IsVisibleLabel = true;
                            // A null or empty recipient hides the label and is replaced with a
                            // fixed Arabic placeholder text.
                            if (item.Recipient_Name == "" || item.Recipient_Name == null)
                            {
                                item.IsVisibleLabel = false;
                                item.Recipient_Name = "رسالة مرسلة";
                            }
                            item.sentVisible = true;
                            item.inboxVisible = false;
                            item.swipEnabled = false;

                            // Because of the substitution above, NAME here receives either the
                            // real recipient or the placeholder.
                            if (item.Recipient_Name != "" && item.Recipient_Name != null)
                            {
                                item.NAME = item.Recipient_Name;
                            }
                            else
                            {
                                item.NAME = LocalInbox.LBLRecipientName;
                            }
                            if (item.SECTION != "" && item.SECTION != null)
                            {
                                // Appends a separator, so a SECTION of "A1" becomes "A1 | ". A
                                // null or empty SECTION is left as it is.
                                item.SECTION = item.SECTION + " | ";
                            }
                            item.Sent_Date = DateTime.Parse(item.Sent_Date, System.Globalization.CultureInfo.InvariantCulture).ToString("g");
                            item.MSG = Regex.Replace(item.MSG, @"\s+", " ").Trim();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        /// <summary>
        /// Same preparation as InboxHandler except that swipe is off, no unread flag is set, and
        /// SECTION gets the " | " separator.
        /// </summary>
        private void ArchHandler()
        {
            try
            {
                if (InboxItems != null)
                {
                    if (InboxItems.Count > 0)
                    {
                        foreach (InboxModel item in InboxItems)
                        {
                            item.sentVisible = false;
                            item.inboxVisible = true;
                            item.swipEnabled = false;
                            item.NAME = item.SENDER_NAME;
                            if (item.SECTION != "" && item.SECTION != null)
                            {
                                item.SECTION = item.SECTION + " | ";
                            }
                            item.MSG = Regex.Replace(item.MSG, @"\s+", " ").Trim();
                            item.Sent_Date = DateTime.Parse(item.Sent_Date, System.Globalization.CultureInfo.InvariantCulture).ToString("g");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }
        #endregion

        #region Commands
        /// <summary>
        /// Reloads the current tab. Because GetMessages catches its own errors, the finally block
        /// mainly guarantees that isRefreshing drops back to false.
        /// </summary>
        public async void RefreshComand()
        {
            try
            {
                await GetMessages(InboxType);
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
            finally
            {
                isRefreshing = false;
            }
        }
        /// <summary>
        /// Acts only when leaving the Sent or archive tab, so tapping the active Inbox tab does not
        /// reload it.
        /// </summary>
        private async void messagesBtn()
        {
            try
            {
                if (InboxType == "Sent" || InboxType == "arch")
                {
                    InboxType = "Inbox";
                    messagesBtnStyle = (Style)XamarinApplication.Current.Resources["PrimaryButton"];
                    sentMessagesBtnStyle = (Style)XamarinApplication.Current.Resources["WhiteButton"];
                    await GetMessages(InboxType);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }
        /// <summary>
        /// Acts only when leaving the Inbox or archive tab. It makes the Sent button primary and
        /// the Inbox button white.
        /// </summary>
        private async void sentMessagesBtn()
        {
            try
            {
                if (InboxType == "Inbox" || InboxType == "arch")
                {
                    InboxType = "Sent";
                    messagesBtnStyle = (Style)XamarinApplication.Current.Resources["WhiteButton"];
                    sentMessagesBtnStyle = (Style)XamarinApplication.Current.Resources["PrimaryButton"];
                    await GetMessages(InboxType);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }
        /// <summary>
        /// Acts only when leaving the Inbox or Sent tab. Both buttons become white because the
        /// archive tab has no highlighted button of its own.
        /// </summary>
        private async void archifBarBtn()
        {
            try
            {
                if (InboxType == "Sent" || InboxType == "Inbox")
                {
                    InboxType = "arch";
                    messagesBtnStyle = (Style)XamarinApplication.Current.Resources["WhiteButton"];
                    sentMessagesBtnStyle = (Style)XamarinApplication.Current.Resources["WhiteButton"];
                    await GetMessages(InboxType);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }
        /// <summary>
        /// Archives the swiped item and then reloads the current tab so the item disappears from
        /// the list. A null obj throws on the first line and ends up in the catch.
        /// </summary>
        private async void sendToArchBtn(InboxModel obj)
        {
            try
            {
                string MsgID = obj.Msg_ID.ToString();
                string MsgType = obj.Msg_Type;
                if (MsgID != null && MsgType != null)
                {
                    // Awaited, so the reload below runs after the server has archived the message.
                    await ArchiveMsgs(MsgID, MsgType);
                    await GetMessages(InboxType);
                }
                else
                {
                    // Shown only when the id string or the type is null; nothing is archived in
                    // that case.
                    await Application.Current.MainPage.DisplayAlert("Error", "الرجاء المحاولة مرة اخرى", "Ok");
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        #endregion
    }
}
