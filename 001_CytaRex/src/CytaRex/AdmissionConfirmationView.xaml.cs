/*
 * Hosts the admission confirmation screen: it binds to its own view model, forwards the view
 * model's error messages to an alert, and passes the confirm button press straight to the view
 * model.
 */
using CytaRex.Localization;
using CytaRex.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CytaRex
{
    public partial class AdmissionConfirmationView : ContentPage
    {
        AdmissionConfirmationVM vm = new AdmissionConfirmationVM();

        public AdmissionConfirmationView()
        {
            InitializeComponent();
            BindingContext = vm;

            // Every message raised by the view model is shown under the localized error title with
            // a fixed OK button; the handler is attached once, here in the constructor.
            vm.ShowResponseAlert += Response => {
                DisplayAlert(Messages.Error, Response, "OK");
            };
        }

        public void ConfirmButton(object sender, EventArgs e)
        {
            vm.DoConfirm();
        }

    }
}
