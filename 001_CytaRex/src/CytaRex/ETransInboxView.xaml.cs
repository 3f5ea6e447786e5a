/*
 * Shows the view model's ETransInbox collection in the Inbox list, with LoadingPopUp covering the
 * page until the view model raises DataIsFilled. The list is reloaded through refreshList each
 * time the page appears and on pull-to-refresh, and each time Inbox.ItemsSource is reassigned
 * afterwards. Choosing a row opens an ETransDetails page for that transaction.
 */
using PELDADOR.Enums;
using PELDADOR.Models;
using CytaRex.ViewModels;
using Microsoft.AppCenter.Analytics;
using System;
using System.Linq;
using Xamarin.Forms;


namespace CytaRex
{
    public partial class ETransInboxView : ContentPage
    {
        private ETransInboxViewModel viewModel;
        public ETransInboxView()
        {
            InitializeComponent();
            viewModel = new ETransInboxViewModel();
            BindingContext = viewModel;
            Title = Localization.LocalETransInboxView.LBLTrans;
            LoadingPopUp.IsVisible = true;

            // Messages from the view model are shown in a dialog; the DisplayAlert task is not
            // awaited.
            viewModel.ShowResponseAlert += delegate (string response)
            { DisplayAlert(Localization.LocalETransInboxView.LBLAlert, response, "OK"); };

            viewModel.DataIsFilled += delegate ()
            {
                Inbox.ItemsSource = viewModel.ETransInbox;
                LoadingPopUp.IsVisible = false;
                // NoResultLabel is shown here only when the loaded collection has no items.
                if (!viewModel.ETransInbox.Any())
                {
                    NoResultLabel.IsVisible = true;
                }
            };

            Analytics.TrackEvent(" ETransInboxView",null);

        }

        private void OnSelection(object sender, SelectedItemChangedEventArgs e)
        {
            // Setting SelectedItem to null below raises this event again with a null item, and
            // this check ignores that second call.
            if (e.SelectedItem == null) return;
            ETransaction etransaction = (ETransaction)e.SelectedItem;
            // Clearing the selection afterwards lets the user tap the same row again later.
            Navigation.PushAsync(new ETransDetails(etransaction));
            ((ListView)sender).SelectedItem = null;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            viewModel.refreshList();
            Inbox.ItemsSource = viewModel.ETransInbox;
        }

        private void Inbox_Refreshing(object sender, EventArgs e)
        {
            viewModel.refreshList();
            Inbox.ItemsSource = viewModel.ETransInbox;
            // Stops the pull-to-refresh spinner once refreshList has returned.
            Inbox.EndRefresh();
        }
    }
}
