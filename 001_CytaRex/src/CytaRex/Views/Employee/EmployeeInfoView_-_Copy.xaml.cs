using CytaRex.Helpers;
using CytaRex.Localization.Employee;
using CytaRex.Models.BaseModels.Class;
using CytaRex.ViewModels.EmployeeModule;
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CytaRex.Views.Employee
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class EmployeeInfoView : BaseView
    {
        public EmployeeInfoView()
        {

            try
            {
                // InitializeComponent must run before BindingContext is set, so the XAML bindings
                // exist to pick up the view model.
                InitializeComponent();
                EmployeeInfoViewModel viewModel = new EmployeeInfoViewModel();
                this.BindingContext = viewModel;


            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, leaving the page without a view model.
                Helpers.LogHandler.LogException(ex);

            }

        }

    }
}
