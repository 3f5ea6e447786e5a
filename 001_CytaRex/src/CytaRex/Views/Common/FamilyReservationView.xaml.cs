/*
 * Sets up a page showing a patient's queue and reservations: it logs an analytics event, binds a
 * new view model, and has it load both lists for the given patient.
 */
using Microsoft.AppCenter.Analytics;
using CytaRex.Models.Common;
using CytaRex.Services.Common;
using CytaRex.ViewModels.Common;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CytaRex.Views.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FamilyReservationView : ContentPage
    {
        FamilyReservationViewModel patientSubQueueVM;
        public FamilyReservationView(PSub PatientID)
        {
            try
            {
                Analytics.TrackEvent("FamilyReservationView-View");
                patientSubQueueVM = new FamilyReservationViewModel();
                InitializeComponent();
                // Must follow InitializeComponent, which creates both lists; they share one
                // template.
                QueueList.ItemTemplate = ReservationList.ItemTemplate = CreateReservationTemplate();
                BindingContext = patientSubQueueVM;
                patientSubQueueVM.PationtSubQueue(PatientID);
                patientSubQueueVM.AllPatientSubQueue(PatientID);

            }
            catch (Exception ex)
            {
                // Errors are not rethrown, so the page still opens, possibly unbound or empty.
                ExceptionHandler.ExcCatch(ex);
            }
        }
    }
}
