using System;
using CytaRex.Models.Academic.Student;
using CytaRex.Services.Academic.Doctor;
using CytaRex.Services.Academic.Student;
using CytaRex.Services.Common;
using CytaRex.ViewModels.Academic.Doctor;
using CytaRex.ViewModels.Academic.Student;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CytaRex.ViewModels.Common;
using CytaRex.Models.Common;
using Microsoft.AppCenter.Analytics;

namespace CytaRex.Views.Academic.Doctor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DoctorMainPageView : ContentPage
    {
        ViewModels.Common.ScheduleViewModel SS;
        public Command<object> TapCommand { get; protected set; }
        Command<object> tapCommand;
        DoctorMainPageViewModel doctorMainPageVM;
        StudentMainPageViewModel studentMainPageVM;
        SectionStudent student;
        Schedule selectedSchedule { get; set; }
        Schedule schedule { get; set; }
        string StudentID, StudentName;
        /// <summary>
        /// Initializes a new instance of the <see cref="DoctorMainPageView"/> class.
        /// </summary>
		public DoctorMainPageView()
        {
            try
            {
                Analytics.TrackEvent("DoctorMainPageView-View");
                InitializeComponent();
                Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Doctor-Home");
                doctorMainPageVM = new DoctorMainPageViewModel();
                studentMainPageVM = new StudentMainPageViewModel();

                BindingContext = doctorMainPageVM;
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
                // The navigation task is discarded, so a failure inside GoToAsync after it starts
                // is not caught by this try block.
                _ = Shell.Current.GoToAsync("Academic/Schedule"); ;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        private void Attendance_Tapped(object sender, EventArgs e)
        {
            try
            {
                _ = Shell.Current.GoToAsync("Doctors/Attendance");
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
                _ = Shell.Current.GoToAsync("Messages");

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
                _ = Shell.Current.GoToAsync("Notifications");
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }

        }
        private async void Button_Clicked(object sender, EventArgs e)
        {
            try
            {
                var @btn = (Xamarin.Forms.Button)sender;
                // The button's BindingContext must be a Schedule, the row it sits on; any other
                // type throws InvalidCastException into the catch.
                schedule = (CytaRex.Models.Common.Schedule)@btn.BindingContext;

                string allStudnets = Localization.Academic.LocalSchedule.LBLAllStu;
                string specificStudnet = Localization.Academic.LocalSchedule.LBLOneStu;
                string action = await DisplayActionSheet(Localization.Academic.LocalSchedule.LBLSendMsg, Localization.Messages.Cancel, null, allStudnets, specificStudnet);
                // Comparing against the localized labels works because DisplayActionSheet returns
                // the chosen button text; Cancel or dismissing matches neither branch and does
                // nothing.
                if (action == allStudnets)
                {
                    SendMessageViewModel SMSO = new SendMessageViewModel(schedule);
                    // CRN and TERM are concatenated without escaping, so they must not contain
                    // '&', '=' or '?'.
                    await Shell.Current.GoToAsync("Common/DoctorSendMsgView?Doctor_ID=" + DoctorServ.sharedHelper().docID + "&CRN=" + schedule.CRN + "&Term=" + schedule.TERM);
                }
                else if (action == specificStudnet)
                {
                    // The schedule is kept so the popup's send path can still build the query
                    // after the button context is gone.
                    selectedSchedule = schedule;
                    SS = new ViewModels.Common.ScheduleViewModel();
                    // The list is assigned before the popup is shown, so it opens already filled.
                    doctorMainPageVM.Stu = await SS.getStudentsForSchedule(schedule, true);
                    StudentListPopup.IsVisible = true;
                }


            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }
        /// <summary>
        /// async void: exceptions after the first await are caught only by this try block, since no
        /// caller can observe them.
        /// </summary>
        protected async override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                // These three loads run one after another, each awaited, so today's schedule waits
                // for the inbox counter and the badge waits for both.
                await doctorMainPageVM.getDoctorIboxCounter();
                await doctorMainPageVM.GetTodaySchedule();
                await studentMainPageVM.getUnReadCount();

                // unread is only checked for null; an empty list still throws at [0], which the
                // catch below swallows, leaving the badge icon unchanged.
                if (studentMainPageVM.unread != null)
                {
                    if (studentMainPageVM.unread[0].UnReadCount > 0)
                    {
                        NotificationsBarBtn.IconImageSource = "notifications_btn1.png";
                    }
                    else { NotificationsBarBtn.IconImageSource = "notifications_btn.png"; }
                }


            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        private void CancelClicked(object sender, EventArgs e)
        {
            try
            {
                // Clearing the selected student before hiding means a reopened popup starts with
                // no student, and SendClicked will prompt again.
                student = null;
                StudentID = null;
                StudentName = null;
                StudentListPopup.IsVisible = false;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        private async void SendClicked(object sender, EventArgs e)
        {
            try
            {
                SendMessageViewModel SMSO = new SendMessageViewModel(schedule);

                // StudentName alone gates sending; StudentID is not checked.
                if (StudentName == null)
                {
                    await DisplayAlert(" ", "  الرجاء اختيار طالب  ", "OK");
                }
                else
                {
                    await Xamarin.Forms.Shell.Current.GoToAsync("Common/DoctorSendMsgView?Doctor_ID=" + DoctorServ.sharedHelper().docID + "&CRN=" + schedule.CRN + "&Term=" + schedule.TERM + "&Student_ID=" + StudentID + "&Student_Name=" + StudentName);
                    // The popup is hidden only after navigation completes, so it is still visible
                    // if the user comes back before then.
                    StudentListPopup.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }


    }


}
