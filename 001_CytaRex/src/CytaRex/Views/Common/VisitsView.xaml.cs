/*
 * Page that logs an analytics event, creates a VisitsViewModel, loads its XAML and binds to that
 * view model, passing any setup exception to the shared handler.
 */
using CytaRex.ViewModels.Common;
using CytaRex.Services.Common;
using Microsoft.AppCenter.Analytics;

using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CytaRex.Helpers;
namespace CytaRex.Views.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VisitsView : ContentPage
    {
        public VisitsView()
        {
            try
            {
                Analytics.TrackEvent("VisitsView-View");
                visitsVM = new ViewModels.Common.VisitsViewModel();
                InitializeComponent();
                // Bindings declared in the XAML resolve against this view model once it is
                // assigned here.
                BindingContext = visitsVM;
            }
            catch (Exception ex)
            {
                // If an earlier step throws, the page is still returned, but without its
                // BindingContext set.
                ExceptionHandler.ExcCatch(ex);
            }
        }
        VisitsViewModel visitsVM;
    }
}
