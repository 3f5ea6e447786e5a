/*
 * Code-behind for a Xamarin.Forms page that logs a view event to App Center, binds a new
 * DoctorsAttendanceScheduleViewModel, and clears the course selection whenever the page appears.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CytaRex.ViewModels.Academic.Doctor;
using Microsoft.AppCenter.Analytics;
using CytaRex.Services.Common;
namespace CytaRex.Views.Academic.Doctor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DoctorAttendanceScheduleView : BaseView
    {
        ViewModels.DoctorsAttendanceScheduleViewModel attendanceScheduleVM;
        public DoctorAttendanceScheduleView()
        {
            try
            {
                Analytics.TrackEvent($"DoctorAttendanceScheduleView-View");
                InitializeComponent();
                attendanceScheduleVM = new ViewModels.DoctorsAttendanceScheduleViewModel();
                // The view model is created after InitializeComponent, so the XAML bindings are
                // set up before they receive their source.
                BindingContext = attendanceScheduleVM;
            }
            catch (Exception e)
            {
                // If construction throws, the page still exists, possibly with no BindingContext.
                ExceptionHandler.ExcCatch(e);
            }
        }

        protected override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                // Clearing the selection lets tapping the same course again register as a new
                // selection.
                coursesCollectionView.SelectedItem = null;
            }
            catch (Exception e)
            {
                ExceptionHandler.ExcCatch(e);
            }
        }
    }
}
