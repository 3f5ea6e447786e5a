/*
 * Shows electronic transactions in two tabs that share one view model list. Each tab tap moves the
 * selection indicators, asks the view model to switch lists, and then sets the empty-result label
 * from bindingList. The dataLoaded event applies the same label rule when loading finishes. A null
 * or empty bindingList shows the label in all three places.
 */
using System;

using CytaRex;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Peldador.Forms
{
    public partial class ElectronicTransactionView : ContentPage
    {
        /// <summary>
        /// Created as a field initializer, so the view model exists before the constructor binds it
        /// and subscribes to its events.
        /// </summary>
        private CytaRex.ViewModels.Employee.ETransactionViewModel viewModel = new CytaRex.ViewModels.Employee.ETransactionViewModel();

        public ElectronicTransactionView()
        {
            InitializeComponent();
            Microsoft.AppCenter.Analytics.Analytics.TrackEvent("ElectronicTransaction-View");

            this.BindingContext = viewModel;

            viewModel.fireAlert += (title, text) =>
            {
                DisplayAlert(title, text, CytaRex.Localization.Messages1.Accept);
            };

            // Covers results that arrive after the page is built; a null or zero-count list shows
            // NoResultLabel.
            viewModel.dataLoaded += () =>
            {
                if(viewModel.bindingList != null && viewModel.bindingList.Count > 0)
                {
                    NoResultLabel.IsVisible = false;
                }
                else
                {
                    NoResultLabel.IsVisible = true;
                }
            };
        }

        private void TapGestureRecognizer_OnTapped(object sender, EventArgs e)
        {
            Microsoft.AppCenter.Analytics.Analytics.TrackEvent("ElectronicTransaction-View-Open in Transactions");

            // This tab shows the outer indicator, hides the inner one and selects the
            // out-transaction list.
            OuterSelected.IsVisible = true;
            InnerSelected.IsVisible = false;


            viewModel.selectTransOutTab();

            // bindingList is read right after the switch, so the label matches whatever list
            // selectTransOutTab has put in place by then.
            if (viewModel.bindingList != null && viewModel.bindingList.Count > 0)
            {
                NoResultLabel.IsVisible = false;
            }
            else
            {
                NoResultLabel.IsVisible = true;
            }
        }

        private void TapGestureRecognizer_OnTapped2(object sender, EventArgs e)
        {
            Microsoft.AppCenter.Analytics.Analytics.TrackEvent("ElectronicTransaction-View-Open Out Transactions");

            // The mirror of the first tab: the inner indicator is shown and the in-transaction
            // list is selected.
            OuterSelected.IsVisible = false;
            InnerSelected.IsVisible = true;
          

            viewModel.selectTransInTab();

            if (viewModel.bindingList != null && viewModel.bindingList.Count > 0)
            {
                NoResultLabel.IsVisible = false;
            }
            else
            {
                NoResultLabel.IsVisible = true;
            }
        }
    }
}
