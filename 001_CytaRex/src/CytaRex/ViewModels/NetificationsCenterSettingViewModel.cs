/*
 * Loads the notification templates when the view model is created and raises TypeofNotification so
 * the list can bind to them. GetStatusON sends the opposite of the block flag it is given to the
 * server.
 */
using System;
using System.Collections.Generic;
using CytaRex.Models;
using PELDADOR.Models;
using System.ComponentModel;
using System.Threading.Tasks;
namespace CytaRex.ViewModels
{
    class NetificationsCenterSettingViewModel : BaseViewModel, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public List<TypeofNoC> TypeofNotification { get; set; }
        public NetificationsCenterSettingViewModel()
        {
            GetTypeOfNotification();
        }

        /// <summary>
        /// Started from the constructor without awaiting it, so TypeofNotification is filled in
        /// later and its change is signalled.
        /// </summary>
        public async void GetTypeOfNotification()
        {
            IsLoading = true;
            TypeofNotification = await UserHelper.sharedHelper().GetNotificationsTemplates();
            PropertyChanged.Invoke(this, new PropertyChangedEventArgs("TypeofNotification"));
            IsLoading = false;
            PropertyChanged.Invoke(this, new PropertyChangedEventArgs("IsLoading"));
        }

        /// <summary>
        /// The flag is inverted before it is sent: passing true sends false, and passing false
        /// sends true. The list is not fetched again afterwards; only a change for
        /// TypeofNotification is raised.
        /// </summary>
        public async Task GetStatusON( int TemplateID, bool BlockStatus)
        {
            if (BlockStatus == true)
            {
                BlockStatus = false;
            }
            else
            {
                BlockStatus = true;
            }
            await UserHelper.sharedHelper().UpdateTemplateStatus(TemplateID, BlockStatus);
            PropertyChanged.Invoke(this, new PropertyChangedEventArgs("TypeofNotification"));

        }
    }
}
