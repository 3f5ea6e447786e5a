/*
 * Code-behind for a page that shows an employee's personal and work info and lets each section be
 * edited in place. Event handlers are attached before GetEmployeeInfo is called so that its
 * data-changed events are handled. Each edit icon toggles its section: entering edit mode shows
 * "done", and leaving it saves through the view model. If the save returns false, the section goes
 * back into edit mode.
 */
using CytaRex;
using CytaRex.Localization;
using CytaRex.ViewModels;
using System;
using Microsoft.AppCenter.Analytics;
using Xamarin.Forms;

namespace PELDADOR.Forms
{
    public partial class EmployeeInfoView : ContentPage
    {
        EmployeeInfoViewModel employeeInfoViewModel;
        public EmployeeInfoView()
        {
            InitializeComponent();
            Analytics.TrackEvent("EmployeeInfo-View");
            employeeInfoViewModel = new EmployeeInfoViewModel();
            BindingContext = employeeInfoViewModel;
            bindViewModel();
            // Called only after bindViewModel, so the null checks and alerts below see the load
            // result.
            employeeInfoViewModel.GetEmployeeInfo();
        }

        void bindViewModel()
        {
            employeeInfoViewModel.WorkDataChangedEvent += () =>
            {
                // Null work info hides its edit icon without an alert, unlike the personal
                // section.
                if (employeeInfoViewModel.workInfo == null)
                {
                    this.WorkEdit.IsVisible = false;
                }
            };
            employeeInfoViewModel.personalDataChangedEvent += () =>
            {
                // Null personal info is treated as a network error: editing is hidden and an alert
                // is shown.
                if (employeeInfoViewModel.personalInfo == null)
                {
                    this.PersonalEdit.IsVisible = false;
                    DisplayAlert("", Messages.NetworkError, Messages.Cancel);
                }
            };
            employeeInfoViewModel.fireAlert += (title, text) =>
            {
                DisplayAlert(title, text, Messages1.Accept);
            };
        }

        async void TapGestureRecognizer_OnTappedPersonal(object sender, EventArgs e)
        {
            // The flag is flipped first; true means editing, false means save now. Example: true,
            // tap gives false, the icon becomes edit_icn, the save fails, then it goes back to
            // true with the "done" icon so the user can retry.
            employeeInfoViewModel.IsEnabledPersonal = !employeeInfoViewModel.IsEnabledPersonal;
            if (!employeeInfoViewModel.IsEnabledPersonal)
            {
                PersonalEdit.Source = "edit_icn";
                if (!await employeeInfoViewModel.EditpersonalInfo())
                {
                    employeeInfoViewModel.IsEnabledPersonal = !employeeInfoViewModel.IsEnabledPersonal; //To Done
                    PersonalEdit.Source = "done";
                }
                Analytics.TrackEvent("EmployeeInfo-View-EditPersonalInfo-Action");
            }

            else
            {
                Analytics.TrackEvent("EmployeeInfo-View-SavePersonalInfo-Action");
                PersonalEdit.Source = "done";
            }
        }
        async void TapGestureRecognizer_OnTappedWork(object sender, EventArgs e)
        {
            // Same toggle-and-save flow as the personal handler, using IsEnabledWork and
            // EditWorkInfo.
            employeeInfoViewModel.IsEnabledWork = !employeeInfoViewModel.IsEnabledWork;
            if (!employeeInfoViewModel.IsEnabledWork)
            {
                WorkEdit.Source = "edit_icn";
                if (!await employeeInfoViewModel.EditWorkInfo())
                {
                    employeeInfoViewModel.IsEnabledWork = !employeeInfoViewModel.IsEnabledWork; //To Done
                    WorkEdit.Source = "done";
                }
                Analytics.TrackEvent("EmployeeInfo-View-EditWorkInfo-Action");

            }
            else
            {
                Analytics.TrackEvent("EmployeeInfo-View-SaveWorkInfo-Action");
                WorkEdit.Source = "done";
            }
        }
    }
}
