/*
 * Shows a student's attendance for one course: Shell navigation fills the term and item codes from
 * the TCode and ICode query parameters, and each appearance binds the page to a new view model
 * built from them.
 */
using Microsoft.AppCenter.Analytics;
using CytaRex.Services.Common;
using CytaRex.ViewModels.Academic.Student;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CytaRex.Views.Academic.Student
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [QueryProperty("termCode", "TCode")]
    [QueryProperty("itemCode", "ICode")]
    public partial class StudentCourseAttendanceView : ContentPage
    {
        StudentCourseAttendanceViewModel studentAttendanceVM;
        string _termCode;
        string _itemCode;
        /// <summary>
        /// Set from the TCode query parameter; stays null if navigation omits it.
        /// </summary>
        public string termCode
        {
            get
            {
                return _termCode;
            }
            set
            {
                _termCode = value;
            }
        }
        public string itemCode
        {
            get
            {
                return _itemCode;
            }
            set
            {
                _itemCode = value;
            }
        }
        public StudentCourseAttendanceView()
        {
            try
            {
                Analytics.TrackEvent("StudentCourseAttendanceView-View");
                InitializeComponent();
            }
            catch (System.Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }
        protected override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                // A fresh view model is built on every appearance, so returning to the page uses
                // the current codes.
                studentAttendanceVM = new StudentCourseAttendanceViewModel(termCode, itemCode);
                BindingContext = studentAttendanceVM;
            }
            catch (System.Exception ex)
            {
                // Failures while building or binding the view model go to the shared handler
                // instead of escaping the lifecycle call.
                ExceptionHandler.ExcCatch(ex);
            }
        }
    }
}
