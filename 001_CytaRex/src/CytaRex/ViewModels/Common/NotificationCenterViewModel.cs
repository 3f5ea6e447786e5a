/*
 * Shows the notification list and opens the link attached to a chosen notification. The
 * constructor starts getNotification without awaiting it. That method fetches all notifications,
 * reformats each sent date and asks the service for a hyperlink based on the notification text. It
 * also gives unread items a distinct background while calling UpdateNotificationStatus for them.
 * Setting MySelectedItem starts OpenBrowser, which opens the item's link with the system-preferred
 * browser mode.
 */
using CytaRex.Helpers;
using CytaRex.Models.Common;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using CytaRex.Services.Common;

namespace CytaRex.ViewModels.Common
{
    class NotificationCenterViewModel : BaseViewModel
    {
        private ObservableCollection<NotificationCenterModel> _notification;
        private ObservableCollection<UnReadcount> _unread;
        public int i { get; set; }

        public ObservableCollection<NotificationCenterModel> notification
        {
            get { return _notification; }
            set { _notification = value; OnPropertyChanged("notification"); }
        }
        public ObservableCollection<UnReadcount> unread
        {
            get { return _unread; }
            set { _unread = value; OnPropertyChanged("unread"); }
        }

        NotificationCenterModel _MySelectedItem;
        /// <summary>
        /// The try only catches errors raised before getNotification's first await; later errors
        /// are handled inside getNotification.
        /// </summary>
        public NotificationCenterViewModel()
        {
            try
            {
                getNotification();
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        public NotificationCenterModel MySelectedItem
        {
            get
            {
                return _MySelectedItem;
            }
            // Selecting an item raises the change notification and starts OpenBrowser without
            // awaiting it, so the setter returns at once.
            set
            {
                _MySelectedItem = value;
                OnPropertyChanged("MySelectedItem");
                OpenBrowser();

            }
        }

        public async Task OpenBrowser()
        {
            try
            {
                // Items with no HyperLink are ignored. Any exception while opening is replaced by
                // an alert.
                if (MySelectedItem.HyperLink != null)
                {
                    await Browser.OpenAsync(MySelectedItem.HyperLink, BrowserLaunchMode.SystemPreferred);
                }
            }
            catch (Exception)
            {
                Application.Current.MainPage.DisplayAlert("", "لا يوجد لديك متصفح لفتح الرابط", "ok");
            }

        }

        public async Task<ObservableCollection<NotificationCenterModel>> getNotification()
        {
            try
            {
                i = 0;
                // The "all" argument is passed to request the full list, and the result is
                // published through the notification setter.
                notification = await UserServices.sharedHelper().GetNotificationCenter("all");
                if (notification != null && notification.Count > 0)
                {
                    foreach (NotificationCenterModel notificationobj in notification)
                    {

                        // "g" writes the current culture's short date and short time.
                        notificationobj.SentDate = DateTime.Parse(notificationobj.SentDate,
                                    System.Globalization.CultureInfo.InvariantCulture).ToString("g");
                        // One awaited hyperlink request per notification, made in sequence.
                        notificationobj.HyperLink = await UserServices.sharedHelper().GetHyperlink(notificationobj.NotificationText);
                        // The unread background is set before the status call, so an item unread
                        // on this load still shows as unread. Its Status then takes whatever
                        // UpdateNotificationStatus returns.
                        if (notificationobj.Status == false)
                        {
                            notificationobj.BackgroundUnRead = "#40000000";
                            notificationobj.Status = await UserServices.sharedHelper().UpdateNotificationStatus(notificationobj.NotificationID);
                        }
                        else
                        {
                            notificationobj.BackgroundUnRead = "#1AFFFFFF";
                        }
                    }

                }
                // The same collection is also held in notification. A null service result is
                // returned as null.
                return notification;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return null;
            }
        }

    }
}
