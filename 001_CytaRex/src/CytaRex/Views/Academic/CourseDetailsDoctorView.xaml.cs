/*
 * Shows a course schedule entry: the constructor logs an analytics event, builds the XAML layout
 * and binds it to a CourseDetailsViewModel made from the given Schedule, passing any exception to
 * ExceptionHandler instead of throwing.
 */
using Microsoft.AppCenter.Analytics;
using CytaRex.Models.Common;
using CytaRex.Services.Common;
using CytaRex.ViewModels.Academic;
using System;
using Xamarin.Forms;

namespace CytaRex.Views.Academic
{
    public partial class CourseDetailsDoctorView : ContentPage
    {
        Schedule obj = new Schedule();
        public CourseDetailsDoctorView(Schedule schedule)
        {
            try
            {
                Analytics.TrackEvent("CourseDetailsDoctorView-View");

                InitializeComponent();
                // The default Schedule stays in place only if an earlier step throws.
                obj = schedule;
                CourseDetailsViewModel viewModel = new CourseDetailsViewModel(obj);
                BindingContext = viewModel;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }
    }
}
