/*
 * Inquiry page where the Send button calls the view model's Inquiry. Messages raised through
 * ShowResponseAlert appear under a localized alert title, while the page title itself is a fixed
 * English string.
 */
using Microsoft.AppCenter.Analytics;
using CytaRex.Localization;
using CytaRex.Services;
using CytaRex.ViewModels;
using System;
using Xamarin.Forms;

namespace CytaRex
{
    public partial class STDTransactionInquiryView : ContentPage
    {
        STDTransactionInquiryViewModel viewModel = new STDTransactionInquiryViewModel();
        public STDTransactionInquiryView()
        {
            InitializeComponent();
            this.BindingContext = viewModel;
            Title  = "Transaction Inquiry";
            viewModel.ShowResponseAlert += ((Response) =>
            {
                DisplayAlert(LocalSTDTransactionInquiryView.LBLAlert, Response, "OK");
            });
        }
        void Send_Clicked(object sender, EventArgs e)
        {

            viewModel.Inquiry();
        }
    }
}
