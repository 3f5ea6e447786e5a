/*
 * Page that logs an analytics event, builds its XAML layout and binds a new
 * FamilyPatientViewModel, passing any construction exception to ExceptionHandler instead of
 * letting it propagate.
 */
using Microsoft.AppCenter.Analytics;
using CytaRex.Services.Common;
using CytaRex.ViewModels.Common;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace CytaRex.Views.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FamilyPatientView : ContentPage
    {
        FamilyPatientViewModel patientSubVM = null;

        public FamilyPatientView()
        {

            try
            {
                Analytics.TrackEvent("FamilyPatientView-View");
                InitializeComponent();

                patientSubVM = new FamilyPatientViewModel();
                this.BindingContext = patientSubVM;


            }
            catch (System.Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }

        }

    }
}
