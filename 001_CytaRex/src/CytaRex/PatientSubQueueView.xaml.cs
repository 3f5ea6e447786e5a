/*
 * Builds the page, binds its own view model, then passes the patient ID to two view-model calls in
 * turn.
 */
using CytaRex.ViewModels.NewServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CytaRex
{
    public partial class PatientSubQueueView : ContentPage
    {
        /// <summary>
        /// Created per page instance, so each page has its own view model.
        /// </summary>
        PatientSubQueueViewModel PSQueueVM = new PatientSubQueueViewModel() ;
        public PatientSubQueueView(string PatientID)
        {
            InitializeComponent();
            BindingContext = PSQueueVM;
            PSQueueVM.PationtSubQueue(PatientID);
            PSQueueVM.AllPatientSubQueue(PatientID);


        }
    }
}
