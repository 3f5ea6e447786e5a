/*
 * Shows a student's attendance schedule: the constructor records an analytics event, shows a
 * loading indicator, creates the view model, starts loading its data and binds the page to it. The
 * load is not awaited, so the indicator hides only when GetData's result arrives. Failures go to
 * ExceptionHandler.ExcCatch instead of propagating.
 */
using CytaRex.Models.Academic.Student;
using CytaRex.Services.Common;
using CytaRex.ViewModels.Academic.Student;
using Plugin.DeviceInfo;
using System;
using System.Collections.ObjectModel;
using Microsoft.AppCenter.Analytics;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CytaRex.Views.Academic.Student
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StudentAttendanceScheduleView : BaseView
    {
        StudentAttendanceScheduleViewModel attendanceScheduleVM;
        ObservableCollection<StudentAttendanceReport> Courses;

        public StudentAttendanceScheduleView()
        {
            try
            {
                Analytics.TrackEvent($"StudentAttendanceScheduleView-View");
                InitializeComponent();

                LoadingIndicatorFrame.IsVisible = true;

                attendanceScheduleVM = new StudentAttendanceScheduleViewModel();
                GetCourses();

                BindingContext = attendanceScheduleVM;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        /// <summary>
        /// Being async void, this returns to the constructor at its first incomplete await; errors
        /// after that are caught here, not by the constructor's handler.
        /// </summary>
        async void GetCourses()
        {
            try
            {
                Courses = new ObservableCollection<StudentAttendanceReport>();

                Courses = await this.attendanceScheduleVM.GetData();

                LoadingIndicatorFrame.IsVisible = false;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        protected override void OnAppearing()
        {
            try
            {
                base.OnAppearing();

                // Clears any earlier selection, so no course is highlighted when the page
                // reappears.
                stuCoursesCollectionView.SelectedItem = null;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

    }
}
