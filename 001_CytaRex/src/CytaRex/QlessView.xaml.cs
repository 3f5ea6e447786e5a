/*
 * Patient hub page. The constructor binds a QlessViewModel and calls its PatientInfo right away.
 * Each tap handler pushes a separate page onto the detail navigation stack of the application's
 * master-detail page, not onto this page's own Navigation.
 */
using Microsoft.AppCenter.Analytics;
using CytaRex.Localization;
using CytaRex.Models;
using CytaRex.Services;
using CytaRex.ViewModels;
using System;
using Xamarin.Forms;

namespace CytaRex
{
    public partial class QlessView : ContentPage
    {
        QlessViewModel QlessVM = new QlessViewModel();
        public QlessView()
        {   
            InitializeComponent();
            this.BindingContext = QlessVM;
            // PatientInfo is called after the view model becomes the binding context, so anything
            // it assigns to bound properties reaches the page.
            QlessVM.PatientInfo();
        }

        private void VisitsDataBtn_OnTapped(object sender, EventArgs e)
        {
            XamarinApplication.MDPage.Detail.Navigation.PushAsync(new VisitsView());
        }

        private void QueueBtn_OnTapped(object sender, EventArgs e)
        {
            XamarinApplication.MDPage.Detail.Navigation.PushAsync(new PatientQueueView());
        }

        private void RegistrationDataBtn1_OnTapped(object sender, EventArgs e)
        {
            XamarinApplication.MDPage.Detail.Navigation.PushAsync(new PatientSubView());
        }

        private void ReservationBtn_Tapped(object sender, EventArgs e)
        {
            XamarinApplication.MDPage.Detail.Navigation.PushAsync(new PatientReservationView());
        }
       
    }
}
