/*
 * Builds the employee info screen: loads its XAML, binds a new EmployeeInfoViewModel, then gives
 * the personal and work sections their item templates and edit content.
 */
using System;
using CytaRex.Services.Common;
using CytaRex.ViewModels.Employee;
using Xamarin.Forms;

namespace CytaRex.Views.Employee
{
    public partial class EmployeeInfoView : BaseView
    {
        public EmployeeInfoView()
        {

            try
            {
                // Must run first, because it creates the named elements used below.
                InitializeComponent();
                EmployeeInfoViewModel viewModel = new EmployeeInfoViewModel();
                this.BindingContext = viewModel;
                BindableLayout.SetItemTemplate((BindableObject)PersonalData.Content, new DataTemplate(LoadContactInfoTemplate));
                EditPersonalList.Content = (View)CreatePersonalInfoTemplate();
                BindableLayout.SetItemTemplate((BindableObject)workInfoList.Content, CreateContactInfoTemplate());
                EditWorkList.Content = (View)LoadDataTemplate(null);


            }
            catch (Exception ex)
            {
                // Any setup failure is passed here and the view may remain partly built.
                ExceptionHandler.ExcCatch(ex);

            }

        }

    }
}
