/*
 * Sets up a XAML page: it logs an analytics event, loads the layout and binds a new
 * StudentInfoViewModel, passing any setup exception to ExceptionHandler.ExcCatch.
 */
using CytaRex.Localization.Academic.Student;
using CytaRex.Services.Common;
using CytaRex.ViewModels.Academic.Student;
using System;
using System.Runtime.CompilerServices;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CytaRex.Views.Academic.Student
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StudentInfoView : BaseView
    {
        public StudentInfoView()
        {
            try
            {
                // Tracked before InitializeComponent, so the visit is logged even if loading the
                // layout throws.
                Microsoft.AppCenter.Analytics.Analytics.TrackEvent("StudentInfoView-View");
                InitializeComponent();
                ViewModels.Academic.Student.StudentInfoViewModel vm = new ViewModels.Academic.Student.StudentInfoViewModel();
                BindingContext = vm;
            }
            catch (Exception e)
            {
                // If setup throws, BindingContext may stay unset and the page has no view model.
                ExceptionHandler.ExcCatch(e);
            }
        }
    }
}
