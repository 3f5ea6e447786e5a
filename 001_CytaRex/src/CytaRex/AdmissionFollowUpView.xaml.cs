/*
 * Creates the admission follow-up page and binds it to a view model it creates itself; the page's
 * only other member is its send click handler.
 */
using CytaRex.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XLabs.Forms.Controls;

namespace CytaRex
{
    public partial class AdmissionFollowUp : ContentPage
    {
        AdminssionFollowUpVM viewModel = new AdminssionFollowUpVM();
        public AdmissionFollowUp()
        {
            InitializeComponent();
            BindingContext = viewModel;
        }

            private void Send_Clicked(object sender, EventArgs e)
        {

        }
    }
}
