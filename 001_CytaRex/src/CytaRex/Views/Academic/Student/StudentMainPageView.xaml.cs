/*
 * Student home page: the constructor records an analytics event, builds the view model and binds
 * to it, and each appearance refreshes the inbox counter, today's schedule and unread
 * notifications through that same view model. Tap handlers open the schedule, student card, inbox
 * and notifications pages by Shell route string. The send-message button passes its schedule's
 * doctor, CRN and term as query parameters. Each handler hands exceptions to
 * ExceptionHandler.ExcCatch.
 */
using Microsoft.AppCenter.Analytics;
using PELDADOR.Enums;
using CytaRex.ViewModels.Academic.Student;
using CytaRex.ViewModels.Common;
using CytaRex.Models.Common;
using CytaRex.Services.Common;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CytaRex.Views.Academic.Student
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class StudentMainPageView : ContentPage
    {
        StudentMainPageViewModel studentMainPageVM;
        ViewModels.Common.ScheduleViewModel scheduleViewModel;
        private Schedule selectedSchedule { get; set; }
        Schedule schedule = new Schedule();
        public StudentMainPageView()
        {
            try
            {
                Analytics.TrackEvent("StudentMainPageView-View");
                InitializeComponent();
                // OnAppearing calls this field's loaders and reads its unread list, so if
                // construction fails before here, those calls throw and end in its catch block.
                studentMainPageVM = new StudentMainPageViewModel();
                BindingContext = studentMainPageVM;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }

        }
        private void ScheduleLabel_Tapped(object sender, EventArgs e)
        {
            try
            {
                Shell.Current.GoToAsync("Students/StudentSchedule");

            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        private void StudentCard_Tapped(object sender, EventArgs e)
        {
            try
            {
                Shell.Current.GoToAsync("Students/StudentCard");

            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }
        private void Chat_Tapped(object sender, EventArgs e)
        {
            try
            {
                Shell.Current.GoToAsync("Students/MessegesInboxView");
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }
        private async void SendMessage(object sender, EventArgs e)
        {
            try
            {
                // The button's BindingContext is the Schedule row it belongs to, so the message
                // target comes from that row, not from page state.
                var schedule = (sender as Button).BindingContext as Schedule;
                // Only students navigate; for any other user type the tap does nothing.
                if (UserServices.sharedHelper().userType == (int)UserType.Student)
                {
                    var viewModel = new SendMessageViewModel(schedule);
                    // For example, DOCTOR_ID 12, CRN 345 and TERM 7 give
                    // "Common/DoctorSendMsgView?Doctor_ID=12&CRN=345&Term=7".
                    await Shell.Current.GoToAsync($"Common/DoctorSendMsgView?Doctor_ID={ schedule.DOCTOR_ID}&CRN={schedule.CRN}&Term={schedule.TERM}");
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }


        private void Notifications_Tapped(object sender, EventArgs e)
        {
            try
            {
                Shell.Current.GoToAsync("Notifications");
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }

        }

        protected override async void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                // The loading frame stays visible while the three loads run in turn, each awaited
                // before the next starts.
                LoadingIndicatorFrame.IsVisible = true;
                await studentMainPageVM.getStudentIboxCounter();
                await studentMainPageVM.GetTodaySchedule();
                await studentMainPageVM.getUnReadCount();
                if (studentMainPageVM.unread != null)
                {
                    // Only the first unread entry decides the icon, and a count above zero picks
                    // the alternate bell; an empty list makes First throw into the catch path.
                    if (studentMainPageVM.unread.First().UnReadCount > 0)
                        NotificationsBarBtn.IconImageSource = "notifications_btn1.png";
                    else
                        NotificationsBarBtn.IconImageSource = "notifications_btn.png";

                }
                LoadingIndicatorFrame.IsVisible = false;
            }
            catch (Exception ex)
            {
                // Hiding the frame here too keeps a failed load from leaving it on screen.
                LoadingIndicatorFrame.IsVisible = false;
                ExceptionHandler.ExcCatch(ex);
            }
        }

    }
}
