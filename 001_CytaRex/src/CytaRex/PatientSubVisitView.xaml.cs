/*
 * Shows a patient's sub-visits by binding the page to its own view model and having it load data
 * for the given patient id.
 */
using CytaRex.Localization;
using CytaRex.Services;
using CytaRex.ViewModels;
using Plugin.Connectivity;
using Xamarin.Forms;
using static CytaRex.Helpers.Settings;

namespace CytaRex
{
    [Xamarin.Forms.Xaml.XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class PatientSubVisitView : ContentPage
    {

        /// <summary>
        /// Each page instance gets its own view model, created before the constructor body runs.
        /// </summary>
        PatientSubVisitViewModel PSubVisitVM = new PatientSubVisitViewModel();

        public PatientSubVisitView(string Pateintid)
        {
            InitializeComponent();
            BindingContext = PSubVisitVM;
            PSubVisitVM.PationtSubVisite(Pateintid);
        }
    }
}
