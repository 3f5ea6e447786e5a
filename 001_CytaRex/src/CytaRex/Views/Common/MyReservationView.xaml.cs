/*
 * Shows the user's reservation list: the constructor logs an analytics event, builds the page and
 * binds a new view model, and every appearance reloads the queue and scrolls to the top.
 * Exceptions in these steps go to ExceptionHandler.ExcCatch instead of propagating.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Microsoft.AppCenter.Crashes;
using Microsoft.AppCenter.Analytics;
using CytaRex.Services.Common;
using CytaRex.ViewModels.Common;
using CytaRex.Views.Common;

namespace CytaRex.Views.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyReservationView : ContentPage
    {
        // object of ViewModel
        MyReservationViewModel patientQueueVM;

        // View Contructor
        public MyReservationView()
        {
            try
            {
                Microsoft.AppCenter.Analytics.Analytics.TrackEvent("MyReservationView-View");
                InitializeComponent();

                patientQueueVM = new MyReservationViewModel();
                BindingContext = patientQueueVM;


            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        // Load all patient queue entries
        protected override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                // If the constructor failed before the view model was created, this call throws
                // and the handler below catches it.
                patientQueueVM.GetAllPationtQueue();
                // Index 0 with group index -1 targets the first item of an ungrouped list.
                ReservationList.ScrollTo(0, -1, ScrollToPosition.MakeVisible);

            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }
    }
}
