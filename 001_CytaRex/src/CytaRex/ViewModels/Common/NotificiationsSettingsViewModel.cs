/*
 * Lists the notification templates the user can block or allow. The constructor starts
 * GetTypeOfNotification, which sets IsLoading around the fetch and publishes the templates through
 * SetProperty. UpdateStatus sends one template's block flag to UpdataTemplateStatus and passes
 * errors to ExceptionHandler.
 */
using CytaRex.Models.Common;
using CytaRex.Services.Common;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CytaRex.ViewModels.Common
{
    class NotificiationsSettingsViewModel : BaseViewModel
    {
        private List<NotificationSettings> _typeOfNotification;
        public List<NotificationSettings> typeOfNotification
        {
            get { return _typeOfNotification; }
            set { SetProperty(ref _typeOfNotification, value); }
        }
        public NotificiationsSettingsViewModel()
        {
            try
            {
                GetTypeOfNotification();
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        /// <summary>
        /// Async void started from the constructor, so construction finishes before the templates
        /// arrive. IsLoading is reset on both success and failure.
        /// </summary>
        private async void GetTypeOfNotification()
        {
            try
            {
                IsLoading = true;
                typeOfNotification = await UserServices.sharedHelper().GetNotificationsTemplates();
                IsLoading = false;
            }
            catch (Exception ex)
            {
                IsLoading = false;
                ExceptionHandler.ExcCatch(ex);
            }
        }


        /// <summary>
        /// Only the server is updated; typeOfNotification is left as loaded, so the list shows the
        /// new state only after it is fetched again.
        /// </summary>
        public async Task UpdateStatus(int templateId, bool userBlockStatus)
        {
            try
            {
                await UserServices.sharedHelper().UpdataTemplateStatus(templateId, userBlockStatus);
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

    }
}
