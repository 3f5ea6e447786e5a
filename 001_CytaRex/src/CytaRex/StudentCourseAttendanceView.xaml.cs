/*
 * Shows attendance for one course, identified by the term and item codes that the schedule page
 * passes in and that are handed to the view model. When the view model raises DataIsFilled, the
 * list is bound to CourseAttendance.Items and the course label to CourseAttendance.Course. Errors
 * appear through ShowResponseAlert.
 */
using Microsoft.AppCenter.Analytics;
using CytaRex.Localization;
using CytaRex.Localization.Academic.Student;
using CytaRex.ViewModels;
using Xamarin.Forms;
using XLabs.Forms.Controls;

namespace CytaRex
{
    public partial class StudentCourseAttendanceView : ContentPage
    {
        StudentCourseAttendanceViewModel viewModel;
        public StudentCourseAttendanceView(string termCode, string itemCode)
        {
            InitializeComponent();

            viewModel = new StudentCourseAttendanceViewModel(termCode,itemCode);
            BindingContext = viewModel;
            Title = LocalStudentCourseAttendanceView.LBLAttendReprt;
            viewModel.ShowResponseAlert += ((response) =>
            {
                DisplayAlert(Localization.Messages.Error, response, "OK");
            });
            viewModel.DataIsFilled += (() =>
            {
                CourseAttnd.SetBinding(ListView.ItemsSourceProperty, "CourseAttendance.Items");
                CourseName.SetBinding(ExtendedLabel.TextProperty, "CourseAttendance.Course");
            });
        }
    
    }
}
