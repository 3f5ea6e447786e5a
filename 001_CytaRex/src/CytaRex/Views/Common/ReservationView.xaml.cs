/*
 * Code-behind for a reservation page whose constructor logs an analytics event, builds the XAML
 * layout, creates a new view model and binds the page to it, passing any exception to a shared
 * handler.
 */
using CytaRex.ViewModels.Common;
using CytaRex.Services.Common;
using Microsoft.AppCenter.Analytics;
using CytaRex.Localization.Common;
using CytaRex.Helpers;
using Xamarin.Forms;
using System;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PancakeView;
namespace CytaRex.Views.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReservationView : ContentPage
    {
        ReservationViewModel _qlessreserViewModel;

        public ReservationView()
        {
            try
            {
                Analytics.TrackEvent("ReservationView-View");

                InitializeComponent();

                _qlessreserViewModel = new ReservationViewModel();

                BindingContext = _qlessreserViewModel;

            }
            catch (Exception ex)
            {
                // If an earlier step throws, the later ones are skipped, so the page can be left
                // without its view model or binding context.
                ExceptionHandler.ExcCatch(ex);

            }
        }
    }
}
