/*
 * Prepares a Xamarin.Forms booking page each time it appears, using shared MainService state and
 * remote data. OnAppearing locks the time and patient pickers, checks whether shifting is enabled,
 * selects the branch matching MainService.ClinicID through setSelect, and copies the current
 * clinic and doctor choices into MainService through GetSelectedDoctor. It then loads the clinic's
 * shifts behind a loading popup, rebuilds the service list with SetClinicDept and finally restores
 * the saved picker indexes. Errors are logged to App Center Analytics or shown through CError,
 * never rethrown.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XLabs.Forms.Controls;
using CytaRex.DataProvider.Models;
using System;
using hos.BLL;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Xamarin.Forms.Internals;
using JALSAFEN.DataProvider;
using Xamarin.Essentials;
using Microsoft.AppCenter.Analytics;

namespace CytaRex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PatientReservationView : ContentPage
    {
        private decimal CurentPatientDocTypeID = 1;
        private Status Message;
        /// <summary>
        /// Picker positions restored in OnAppearing; all start at 0, so the first entries are
        /// chosen.
        /// </summary>
        private int ClinicSelectedIndex = 0;
        private int DateSelectedIndex = 0; 
        private int DocIndex = 0;
        private int Tindex = 0;
        private int thePatientNo = 0;
        private int patientselectedIndex = 0;
        private DateTime theClinicDayDate = DateTime.Now;
        private int shiftDoctorStatus = 0;
        /// <summary>
        /// OnAppearing disables the time pickers again, because it runs on every return to the
        /// page.
        /// </summary>
        public PatientReservationView()
        {
            InitializeComponent();
            ReservationWTimePicker.IsEnabled = false;
            ReservationSlTimePicker.IsEnabled = false;
        }

        /// <summary>
        /// As async void it cannot be awaited; failures from the awaited calls end in the catch
        /// below, which only logs them.
        /// </summary>
        protected override async void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                ReservationWTimePicker.IsEnabled = false;
                ReservationSlTimePicker.IsEnabled = false;
                TimePickerLBL.IsVisible = false;
                slotTime.IsVisible = false;

                    PatientPicker.IsEnabled = false;
                    PatientPicker.BackgroundColor = Color.Transparent;

                enableShifting = await MainClass.CUtility.EnableShifting();

                Analytics.TrackEvent("Shifting is Enabled : ", new Dictionary<string, string> {
                    { "user", MyProfile.ID.ToString () },
                    { "enableShifting", enableShifting.ToString()},
                    { "popuppage", "PatientReservationView " },
                    { "method", "OnAppearing" },
                    { "iscalling", "EnableShifting" }
                });

                // Preselects the patient branch for MainService.ClinicID.
                setSelect(MainService.ClinicID);

                string ServicePicker = string.Empty;
                decimal serviceProviderID = GetSelectedDoctor(ref ServicePicker);

                // The popup covers the shift request and is closed at the end of the try block.
                MainClass.CUtility.OpenLoading("LoadingPopUp", true, ReseveBtn);
                ObservableCollection<SubServiceComponentShift> portalResult = await GetClinicShift(MainService.ClinicID);

                // Only a non-empty shift list shows the walk-in time area.
                if (portalResult.Count > 0)
                {
                    WalkinTime.IsVisible = true;
                    TimePickerLBL.IsVisible = true;
                    slotTime.IsVisible = false;
                    ReservationWTimePicker.BindingContext = portalResult;
                    ReservationWTimePicker.ItemDisplayBinding = new Binding("Value");

                }
                SetClinicDept();
                if (MainClass.MainService.Services.Count > 0)
                {
                    ClinicDeptPicker.BindingContext = MainClass.MainService.Services;
                    ClinicDeptPicker.ItemDisplayBinding = new Binding("ServiceName");

                }
                else
                {
                    ClinicDeptPicker.BindingContext = null;
                }

                // Applied after binding so the indexes point into the freshly bound lists.
                ClinicDeptPicker.SelectedIndex = ClinicSelectedIndex;
                DoctorPicker.SelectedIndex = DocIndex;
                ReservationDatePicker.SelectedIndex = DateSelectedIndex;
                ReservationWTimePicker.SelectedIndex = Tindex;

                MainClass.CUtility.OpenLoading("LoadingPopUp", false, ReseveBtn);
            }
            catch (Exception ex)
            {
                Analytics.TrackEvent("PatientReservationView OnAppearing Error : " + ex.ToString(), new Dictionary<string, string> {
                    { "user", MyProfile.ID.ToString () },
                    {"method", "OnAppearing" }
                });
            }
        }

        /// <summary>
        /// If the base call throws, the error is logged and true is returned, which Xamarin.Forms
        /// treats as a handled back press, so the page stays.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            try
            {
                return base.OnBackButtonPressed();
            }
            catch (Exception ex)
            {
                Analytics.TrackEvent("MyDoctors OnBackButtonPressed Error : " + ex.ToString(), new Dictionary<string, string> {
                    { "user", MyProfile.ID.ToString () },
                    { "method", "OnBackButtonPressed" }
                });
            }

            return true;
        }

        /// <summary>
        /// Selects the first branch whose ClinicID matches, and only while PatientPicker has no
        /// selection (-1). Example: ClinicIDs 3, 7, 7 with argument 7 give index 1, and the later 7
        /// is skipped. The index is right only if PatientPicker lists branches in GetClinicBranch
        /// order.
        /// </summary>
        public void setSelect(decimal portalResultItem = -1)
        {
            int i = 0;

            foreach (var item in ClinicBranches.GetClinicBranch())
            {
                if (item.ClinicID == portalResultItem)
                {
                    if (PatientPicker.SelectedIndex == -1)
                    {
                        PatientPicker.SelectedIndex = i;
                    }
                }
                i++;
            }
        }

        /// <summary>
        /// Writes the chosen department and doctor into MainService and returns the doctor's
        /// ServiceProviderId. It returns 0 when no doctor is chosen, the name is null or an error
        /// occurs, and ServicePicker gets the doctor's name or null.
        /// </summary>
        private decimal GetSelectedDoctor(ref string ServicePicker)
        {
            decimal portalResult = 0;
            try
            {
                if (ClinicDeptPicker.SelectedItem != null)
                {
                    // This local hides the field of the same name, which stays unchanged; DocIndex
                    // below does the same.
                    int ClinicSelectedIndex = ClinicDeptPicker.SelectedIndex;
                    var ClinicItem = (ClinicDept)ClinicDeptPicker.SelectedItem;
                    MainService.SelectedClinic = ClinicItem.ServiceName;
                }

                if (DoctorPicker.SelectedItem != null)
                {
                    int DocIndex = DoctorPicker.SelectedIndex;
                    var DocItem = (ClinicDoctor)DoctorPicker.SelectedItem;
                    MainService.SelectedDoctor = DocItem.ServiceProviderName;
                    MainService.ServiceProviderID = DocItem.ServiceProviderId;
                    ServicePicker = DocItem.ServiceProviderName;


                    // A null name still stores the provider ID in MainService but returns 0.
                    if (DocItem.ServiceProviderName == null)
                    {
                        portalResult = 0;
                    }
                    else
                    {
                        return portalResult = DocItem.ServiceProviderId;
                    }
                }
                else
                {
                    ServicePicker = null;
                    MainService.SelectedDoctor = null;
                    MainService.ServiceProviderID = 0;
                }


            }
            catch (Exception ex)
            {
                MainClass.CError.DisplayError(ex, "PatientReservationView.GetSelectedDoctor()");
            }

            return portalResult;
        }

        /// <summary>
        /// Replaces MainService.Services with ClinicDept items that copy only ServiceId and
        /// ServiceName.
        /// </summary>
        private void SetClinicDept()
        {
            try
            {
                {
                    ClinicDept = new ObservableCollection<ClinicDept>();
                    if (MainClass.MainService.Service.Response.ResponseResult == null)
                        MainClass.CUtility.GetService();
                    // With no services, ClinicDept stays empty and MainService.Services is left
                    // unchanged.
                    if (MainClass.MainService.Services == null)
                        return;

                    foreach (DataProvider.Models.Service StudentItem in MainClass.MainService.Services)
                    {
                        ClinicDept.Add(new ClinicDept { ServiceId = StudentItem.ServiceId, ServiceName = StudentItem.ServiceName });
                    }
                    MainService.Services = ClinicDept;
                }
            }
            catch (Exception ex)
            {
                Analytics.TrackEvent("PatientReservationView SetClinicDept Error : " + ex.ToString(), new Dictionary<string, string> {
                    { "user", MyProfile.ID.ToString () },
                    { "method", "SetClinicDept" }
                });
            }
        }
    }
}
