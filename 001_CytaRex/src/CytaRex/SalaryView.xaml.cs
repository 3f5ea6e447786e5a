/*
 * Salary page that records a Salary-View analytics event when it is built. It shows whatever title
 * and text the view model sends through fireAlert, with an Arabic confirm button.
 */
using Microsoft.AppCenter.Analytics;
using CytaRex.Localization;
using CytaRex.Services;
using Xamarin.Forms;

namespace CytaRex
{
    public partial class SalaryView : ContentPage
    {
        SalaryViewModel viewModel;
        public SalaryView()
        {
			viewModel = new SalaryViewModel();
			BindingContext = viewModel;
            InitializeComponent();
            Analytics.TrackEvent("Salary-View");
            viewModel.fireAlert += ((title, text) =>
            {
                this.DisplayAlert(title, text, "موافق");
            });
        }
    }
}
