using System;
using System.Collections.Generic;
using CytaRex.Models;
using PELDADOR.Models;
using System.ComponentModel;
namespace CytaRex.ViewModels
{
    /// <summary>
    /// Loads all notifications and, while loading, marks each unread one as read on the server.
    /// </summary>
    public class NotificationCenterViewModel : BaseViewModel, INotifyPropertyChanged
    {
        public int i { get; set; }
        public List<Notifications> InboxItems { get; set; }
        public event PropertyChangedEventHandler PropertyChanged;
        public List<UnReadcount> unread { get; set; }

        public NotificationCenterViewModel()
        {
            getNotification();
        }
        public async void getNotification()
        {
            IsLoading = true;
            InboxItems = await UserHelper.sharedHelper().GetNotificationCenter("all");
            // For a null or empty list no item is touched, but the view is still notified.
            if (InboxItems != null && InboxItems.Count>0)
            {
                int sizer = InboxItems.Count;
                // sizer only counts passes, Count of them. The row itself is addressed through i,
                // which steps once per pass.
                for (; sizer > 0 ; sizer--)
                {

                    if (InboxItems[i].Status == false)
                    {
                        // Unread rows get white at alpha 0x33 (about 20%), read rows white at 0x1A
                        // (about 10%).
                        InboxItems[i].BackgroundUnRead = "#33ffffff";
                        bool result = await UserHelper.sharedHelper().UpdateNotificationStatus(InboxItems[i].NotificationID);
                        // Status takes the server's answer, so an update that returns false leaves
                        // the item unread.
                        InboxItems[i].Status = result;
                    }
                    else
                    {
                        InboxItems[i].BackgroundUnRead = "#1AFFFFFF";
                    }
                    i++;
                }
            }
           

          

            PropertyChanged.Invoke(this, new PropertyChangedEventArgs("InboxItems"));
            IsLoading = false;
            PropertyChanged.Invoke(this, new PropertyChangedEventArgs("IsLoading"));
        }
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
