/*
 * Page whose constructor logs an analytics event, builds its XAML, binds a new
 * FamilyVisitsViewModel and asks it to load data for the given PSub; any failure goes to
 * ExceptionHandler.ExcCatch.
 */
using System;
using CytaRex.Helpers;
using CytaRex.Models.Common;
using CytaRex.Services.Common;
using CytaRex.ViewModels.Common;
using Microsoft.AppCenter.Analytics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CytaRex.Views.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FamilyVisitsView : ContentPage
    {
        FamilyVisitsViewModel patientSubVisitVM;
        public FamilyVisitsView(PSub Pateintid)
        {
            try
            {
                Analytics.TrackEvent("FamilyVisitsView-View");
                InitializeComponent();

                patientSubVisitVM = new FamilyVisitsViewModel();
                this.BindingContext = patientSubVisitVM;
                // Called after the binding context is set, so the page is already bound when
                // loading starts.
                patientSubVisitVM.PationtSubVisite(Pateintid);
            }
            catch (Exception ex)
            {
                // The constructor does not rethrow, so an early failure can leave the page without
                // a binding context.
                ExceptionHandler.ExcCatch(ex);
            }
        }
    }
}
