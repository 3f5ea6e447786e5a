/*
 * Lets the user pick a loan amount of 250, 500, 750 or 1000 through four images that act as radio
 * buttons, then sends it. Each click handler updates all four images so that only the tapped one
 * shows TrueRadioButton.png, and it stores its amount in the view model's LoanAmount. Sending
 * passes the stored amount to setloanrequestM. Alerts raised by the view model are shown as
 * dialogs.
 */
using PELDADOR.Enums;
using CytaRex.ViewModels;
using System;
using Xamarin.Forms;

namespace CytaRex
{
    public partial class LoanRequestView : ContentPage
    {
        CytaRex.ViewModels.LoanRequestViewModel LoanRequestVM = new LoanRequestViewModel();

        public LoanRequestView()
        {
            InitializeComponent();
            BindingContext = LoanRequestVM;
            // The default of 250 means a send with no choice made requests 250, the same amount
            // ch250_OnClicked sets.
            LoanRequestVM.LoanAmount = 250;
            LoanRequestVM.ShowResponseAlert += delegate (string Response) { DisplayAlert(Localization.LocalLoanRequestView.LBLAlert, Response, "OK"); };
        }


        /// <summary>
        /// The images d250, c500, b750 and a1000 match 250, 500, 750 and 1000. Each handler resets
        /// all four images, not just the one shown before, so it does not need to know the previous
        /// choice.
        /// </summary>
        void ch250_OnClicked(object sender, EventArgs e)
        {
            d250.Source = "TrueRadioButton.png";
            c500.Source = "FulseRadioButton.png";
            b750.Source = "FulseRadioButton.png";
            a1000.Source = "FulseRadioButton.png";
            LoanRequestVM.LoanAmount = 250;
        }

        void ch500_OnClicked(object sender, EventArgs e)
        {
            d250.Source = "FulseRadioButton.png";
            c500.Source = "TrueRadioButton.png";
            b750.Source = "FulseRadioButton.png";
            a1000.Source = "FulseRadioButton.png";
            LoanRequestVM.LoanAmount = 500;

        }

        void ch750_OnClicked(object sender, EventArgs e)
        {
            d250.Source = "FulseRadioButton.png";
            c500.Source = "FulseRadioButton.png";
            b750.Source = "TrueRadioButton.png";
            a1000.Source = "FulseRadioButton.png";

            LoanRequestVM.LoanAmount = 750;

        }

        void ch1000_OnClicked(object sender, EventArgs e)
        {
            d250.Source = "FulseRadioButton.png";
            c500.Source = "FulseRadioButton.png";
            b750.Source = "FulseRadioButton.png";
            a1000.Source = "TrueRadioButton.png";
            LoanRequestVM.LoanAmount = 1000;

        }

        void SendBtn_OnTapped(object sender, System.EventArgs e)
        {
            // The amount is read back from the view model, so it is whatever the last click
            // handler set, or 250 if no handler has run.
            LoanRequestVM.setloanrequestM(LoanRequestVM.LoanAmount);

        }
    }
}
