/*
 * Builds the student financial transactions screen by logging an analytics event, loading the XAML
 * layout, and then binding a new view model. Any exception during construction goes to
 * ExceptionHandler.ExcCatch rather than escaping the constructor.
 */
using Microsoft.AppCenter.Analytics;
using CytaRex.Services.Common;
using CytaRex.ViewModels.Academic.Student;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CytaRex.Views.Academic.Student
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StudentFinancialTransactionsView : BaseView
    {
        StudentFinancialTransactionViewModel studentFinancialTransactionsVM;

        public StudentFinancialTransactionsView()
        {
            try
            {
                Analytics.TrackEvent("StudentFinancialTransactionsView-View");

                InitializeComponent();

                studentFinancialTransactionsVM = new StudentFinancialTransactionViewModel();
                // Bindings declared in the XAML resolve against this view model from here on.
                BindingContext = studentFinancialTransactionsVM;
            }
            catch (Exception ex)
            {
                // Steps after the one that threw are skipped, so a failure before this point
                // leaves BindingContext unset.
                ExceptionHandler.ExcCatch(ex);
            }
           
        }
    }
}
