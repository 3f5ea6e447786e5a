/*
 * Page code-behind that creates its view model once and binds to it, then on each appearance shows
 * a loading frame while the view model fetches notifications. Exceptions from either step go to
 * the shared handler rather than escaping.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Microsoft.AppCenter.Crashes;
using Microsoft.AppCenter.Analytics;

using CytaRex.ViewModels.Academic.Student;
using CytaRex.Services.Common;
using CytaRex.ViewModels.Common;

namespace CytaRex.Views.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationCenterView : BaseView
    {
        NotificationCenterViewModel notificationCenterVM;
        StudentMainPageViewModel studentMainPageVM;
        int i;
        public NotificationCenterView()
        {
            try
            {
                Analytics.TrackEvent("NotificationCenterView-View");
                InitializeComponent();
                this.notificationCenterVM = new NotificationCenterViewModel();
                // OnAppearing fetches through this same instance, so the data it loads is what the
                // bound page shows.
                BindingContext = this.notificationCenterVM;
      
            }
            catch(Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        protected override async void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                LoadingIndicatorFrame.IsVisible = true;

               // OnAppearing runs every time the page is shown, so notifications are fetched again
               // on each return.
               await notificationCenterVM.getNotification();

                LoadingIndicatorFrame.IsVisible = false;
            }
            catch(Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }
    }
}
