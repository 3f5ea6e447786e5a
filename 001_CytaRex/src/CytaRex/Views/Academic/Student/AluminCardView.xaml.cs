/*
 * Code-behind for a card page that logs a view event when built, then either opens an external
 * registration page (only for one fixed student status) or navigates to the offers route. Each
 * handler passes exceptions to ExceptionHandler.ExcCatch instead of letting them escape.
 */
using Microsoft.AppCenter.Analytics;
using CytaRex.Services.Common;
using CytaRex.ViewModels.Academic.Student;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CytaRex.Views.Academic.Student {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AluminCardView : BaseView {
        public AluminCardView() {
            try {
                // The event is sent before InitializeComponent, so a view is recorded even if
                // loading the XAML throws.
                Analytics.TrackEvent("AluminCardView-View");
                InitializeComponent();
            }
            catch (Exception ex) {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        private async void registerBtn_Clicked(object sender, EventArgs e) {
            try {
                // A new view model is created on every click, and its status is read straight
                // away.
                ViewModels.Academic.Student.StudentInfoViewModel studentInfoViewModel = new ViewModels.Academic.Student.StudentInfoViewModel();
                // Any status other than this literal shows an alert and returns before the browser
                // is opened.
                if (studentInfoViewModel.StudentStatus != "خريج") {
                    await Application.Current.MainPage.DisplayAlert("", "عذراً هذه البطاقة متاحة للخريجين فقط", "ok");
                    return;
                }
                Launcher.OpenAsync(new System.Uri("http://alumnicards.example/Login.aspx"));
            }
            catch (Exception ex) {
                ExceptionHandler.ExcCatch(ex);
            }
        }
        private void offersBtn_Clicked(object sender, EventArgs e) {
            try {
                // The route is relative, so it must be registered with Shell.
                Shell.Current.GoToAsync($"AluminOffers");
            }
            catch (Exception ex) {
                ExceptionHandler.ExcCatch(ex);
            }
        }
    }
}
