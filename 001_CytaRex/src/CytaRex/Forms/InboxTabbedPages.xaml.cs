/*
 * Code-behind for a messages page with sent and inbox lists, each backed by its own view model.
 * The constructor creates the sent view model and then the inbox one; both assign BindingContext,
 * so the page ends up bound to the inbox view model. Each view model's fireAlert is shown as an
 * alert, and its dataLoaded event toggles the shared NoResultLabel. Tapping a message swaps which
 * selection marker is visible, opens a detail page, clears the list selection and asks one of the
 * view models for the message's info.
 */
using System;
using System.Linq;
using CytaRex.Localization;
using CytaRex.ViewModels;
using Xamarin.Forms;
using PELDADOR.Models;
using PELDADOR.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Connectivity;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;

namespace CytaRex.Forms
{
    public partial class InboxTabbedPages : ContentPage
    {
        SentInboxViewModel sentInboxViewModel;
        InboxViewModel inboxViewModel;

        Table table;
        /// <summary>
        /// isArchive is passed to LoadInboxAndroid and to the detail page opened from a sent-list
        /// tap.
        /// </summary>
        bool isLoadedBefore = false,
            isArchive = false;

        /// <summary>
        /// When this is set, details open through it; otherwise they are pushed onto the
        /// master-detail page's Detail navigation stack.
        /// </summary>
        IFormNavigation navigation;

        /// <summary>
        /// Runs every time the page appears, so the sent view model reloads on each visit.
        /// </summary>
        async protected override void OnAppearing()
        {
            try
            {
                // sentInboxViewModel is created in the constructor. If loading throws, the catch
                // only reports the error.
                sentInboxViewModel.LoadInboxAndroid(isArchive);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        public InboxTabbedPages()
        {
            InitializeComponent();
            Analytics.TrackEvent($"Inbox-View");
            // The order matters: commonInit runs last, so its BindingContext assignment is the one
            // that stays.
            commonInit_sent();
            commonInit();
        }

        private void SentMsg_Clicked(object sender, EventArgs e)
        {
        }

        private void commonInit()
        {  
            inboxViewModel = new InboxViewModel();
            this.BindingContext = inboxViewModel;

            inboxViewModel.fireAlert += (title, text) =>
            {
                DisplayAlert(title, text, Messages1.Accept);
            };

            //Add Events
            inboxViewModel.dataLoaded += () =>
            {
                // NoResultLabel is shared with the sent view model's handler, so whichever
                // dataLoaded fires last decides whether it shows.
                if (inboxViewModel.InboxItems == null || inboxViewModel.InboxItems.Count <= 0)
                {
                    NoResultLabel.IsVisible = true;
                    return;
                }
                NoResultLabel.IsVisible = false;
            };
        }

        private void commonInit_sent()
        {
            sentInboxViewModel = new SentInboxViewModel();
            this.BindingContext = sentInboxViewModel;

            sentInboxViewModel.fireAlert += (title, text) =>
            {
                DisplayAlert(title, text, Messages1.Accept);
            };

            //Add Events
            sentInboxViewModel.dataLoaded += () =>
            {
                if (sentInboxViewModel.InboxItems == null || sentInboxViewModel.InboxItems.Count <= 0)
                {
                    NoResultLabel.IsVisible = true;
                    return;
                }
                NoResultLabel.IsVisible = false;
            };
        }

        /// <summary>
        /// Handles a tap on the sent list. It shows InboxSelected, opens the tapped Table with
        /// isArchive and false when no navigation is set, and then asks inboxViewModel for both the
        /// message info and the reply info.
        /// </summary>
        void SentMsg_BindingContextChanged(object sender, ItemTappedEventArgs e)
        {
            SentSelected.IsVisible = false;
            InboxSelected.IsVisible = true;

            Table messagemenu = e.Item as Table;

            Analytics.TrackEvent($"Inbox-View-SelectMessage-Action");

            if (navigation != null)
            {
                navigation.PushForm(new InboxDetailsView(messagemenu, navigation));
            }
            else
            {
                XamarinApplication.MDPage.Detail.Navigation.PushAsync(new InboxDetailsView(messagemenu, this.isArchive, false));
            }

            if (e.Item == null)
                return;

            ((ListView)sender).SelectedItem = null;
            inboxViewModel.getmsginfo(messagemenu);
            inboxViewModel.getmsginfoRply(messagemenu);

        }

        /// <summary>
        /// Mirrors the sent-list handler with the markers reversed. Without navigation it opens
        /// details with true and true, and it asks only sentInboxViewModel for the message info.
        /// </summary>
        void InboxMsg_BindingContextChanged(object sender, ItemTappedEventArgs e)
        {
            SentSelected.IsVisible = true;
            InboxSelected.IsVisible = false;

            Table messagemenu = e.Item as Table;

            Analytics.TrackEvent($"Inbox-View-SelectMessage-Action");

            if (navigation != null)
            {
                navigation.PushForm(new InboxDetailsView(messagemenu, navigation));
            }
            else
            {
                XamarinApplication.MDPage.Detail.Navigation.PushAsync(new InboxDetailsView(messagemenu, true, true));
            }

            if (e.Item == null)
                return;

            ((ListView)sender).SelectedItem = null;

            sentInboxViewModel.getmsginfo(messagemenu);
        }

    }
}
