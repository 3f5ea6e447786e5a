/*
 * Subsidy request form with a fixed Arabic title and alert caption. Two image buttons act as a
 * radio pair by swapping their images, and each passes its own subsidy-type text to
 * setSubsidyType. Submit calls RequestSubsidy with no checks on this page. The view model's
 * replies arrive through ShowResponseAlert.
 */
using Microsoft.AppCenter.Analytics;
using CytaRex.Localization;
using CytaRex.Services;
using CytaRex.ViewModels;
using System;
using Xamarin.Forms;

namespace CytaRex
{
    public partial class RequestSubsidyView : ContentPage
    {
        RequestSubsidyViewModel reqSubsidyVM = new RequestSubsidyViewModel();
        public RequestSubsidyView()
        {
            InitializeComponent();
            BindingContext = reqSubsidyVM;
            Title= "طلب إعانة";
            reqSubsidyVM.ShowResponseAlert += (response) =>
            {
                DisplayAlert("تنبيه", response, "OK");
            };


        }
        void btn_submit(System.Object sender, System.EventArgs e)
        {

            reqSubsidyVM.RequestSubsidy();
        }
        void contRadio_OnClicked(object sender, System.EventArgs e)
        {
            contRadio.Source = "TrueRadioButton.png";
            discRadio.Source = "FulseRadioButton.png";
            reqSubsidyVM.setSubsidyType("مستمرة");

        }
        void discRadio_OnClicked(object sender, System.EventArgs e)
        {
            contRadio.Source = "FulseRadioButton.png";
            discRadio.Source = "TrueRadioButton.png";
            reqSubsidyVM.setSubsidyType("مقطوعة");
        }
    }
}
