/*
 * Shows the notification settings page, bound to one view model created with the page. Each switch
 * hooks its Toggled handler when its binding context is set, and a toggle sends the bound item's
 * template id and block status to the view model's UpdateStatus.
 */
using System;
using Microsoft.AppCenter.Analytics;
using CytaRex.Services.Common;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CytaRex.ViewModels.Common;
using CytaRex.Models.Common;
namespace CytaRex.Views.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationSettingsView : ContentPage
    {
        NotificiationsSettingsViewModel NotificationsVM = new NotificiationsSettingsViewModel();
        public NotificationSettingsView()
        {
            try
            {
                Analytics.TrackEvent("NotificationSettingsView-View");
                InitializeComponent();
                BindingContext = NotificationsVM;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }
        private void Switch_BindingContextChanged(object sender, EventArgs e)
        {
            var notificationSwitch = (Switch)sender;
            // Removing first keeps a single subscription when the context changes more than once,
            // so one toggle is not forwarded twice.
            notificationSwitch.Toggled -= NotificationSwitch_Toggled;
            notificationSwitch.Toggled += NotificationSwitch_Toggled;
        }
        public void NotificationSwitch_Toggled(object sender, ToggledEventArgs e)
        {
            try
            {
                // A context of another type throws here and reaches ExceptionHandler; a null
                // context is skipped.
                var myObj = (NotificationSettings)((Switch)sender).BindingContext;
                if (myObj != null)
                {
                    var templateIdd = myObj.TemplateId;
                    var status = myObj.UserBlockStatus;
                    NotificationsVM.UpdateStatus(templateIdd, status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }
    }
}
