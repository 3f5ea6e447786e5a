/*
 * Shows a list of sent messages bound to a SentInboxViewModel, which commonInit creates and sets
 * as the binding context. The view model's events drive alert dialogs and whether the no-result
 * label is visible. Each time the page appears, it asks the view model to load messages. Tapping a
 * message opens a details page, using either an injected navigation host or the app's
 * master-detail page, and then asks the view model for that message's info. Each list cell gets an
 * Archive context action.
 */
using System;
using Xamarin.Forms;
using ZXing.Net.Mobile.Forms;
using XLabs.Forms.Controls;
using CytaRex.Localization;
using CytaRex.ViewModels;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using PELDADOR.Models;

namespace PELDADOR.Forms
{
    public partial class SentInboxView : ContentPage
    {
        private SentInboxViewModel sentInboxViewModel;
        private Table table;
        /// <summary>
        /// Nothing in this class sets isArchive to true, so loading and archiving always receive
        /// false here.
        /// </summary>
        bool isLoadedBefore = false, isArchive = false;
        CytaRex.IFormNavigation navigation;

        public SentInboxView()
        {
            InitializeComponent();

            Analytics.TrackEvent("Inbox-View");
            
            commonInit();
        }

        /// <summary>
        /// When this constructor supplies a navigation host, taps push InboxDetailsView through it
        /// instead of using the master-detail page.
        /// </summary>
        public SentInboxView(CytaRex.IFormNavigation navigation)
        {
            InitializeComponent();

            commonInit();
            this.navigation = navigation;
        }


        private void commonInit()
        {

            sentInboxViewModel = new SentInboxViewModel();

            // The handlers are attached here, before OnAppearing can start a load, so the first
            // load's alerts and label update are not missed.
            BindingContext = sentInboxViewModel;

            /*- Setup Events first---*/
            //Alert Event
            sentInboxViewModel.fireAlert += delegate (string title, string text)
            {
                DisplayAlert(title, text, Messages1.Accept);
            };


            //After Data Loaded Completly
            sentInboxViewModel.dataLoaded += delegate ()
            {
                // The label shows for both a null list and an empty one, for example after a load
                // that returns zero items.
                if (sentInboxViewModel.InboxItems != null && sentInboxViewModel.InboxItems.Count > 0)
                    NoResultLabel.IsVisible = false;
                else
                    NoResultLabel.IsVisible = true;


            };
        }

        protected async override void OnAppearing()
        {
            try
            {
                // Only exceptions thrown by this call are caught; they are reported to App Center
                // as errors.
                sentInboxViewModel.LoadInboxAndroid(isArchive);
            }
            catch (Exception e)
            {
                Crashes.TrackError(e);
            }
        }

        private void InboxList_OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            // mi is null when the tapped item is not a Table.
            var mi = e.Item as Table;
            Analytics.TrackEvent("Inbox-View-SelectMessage-Action");
            if (navigation != null)
            {
                navigation.PushForm(new PELDADOR.Forms.InboxDetailsView(mi, navigation));
            }
            else
            {
                CytaRex.XamarinApplication.MDPage.Detail.Navigation.PushAsync(new CytaRex.Forms.MessagesDetailsView(mi, "sent"));
            }

            if (e.Item == null) return;

            ((ListView)sender).SelectedItem = null;

            sentInboxViewModel.getmsginfo(mi);

        }


        void OnBindingContextChanged(object sender, EventArgs e)
        {
            base.OnBindingContextChanged();

            // The cast throws if this handler is attached to anything other than a ViewCell.
            var viewCell = (ViewCell)sender;
            if (viewCell.BindingContext == null)
                return;

            if(!isArchive)
            {
                var actionArchive = new MenuItem { Text = "Archive" };
                var Msg_items = viewCell.BindingContext as Table;

                // The handler captures this context's message, so it archives the message the cell
                // showed when the menu was built.
                actionArchive.Clicked += (s, ev) =>
                {
                   
                    string msg_id = Msg_items.Msg_ID.ToString();
                    sentInboxViewModel.ArchiveMsgs(msg_id, Msg_items.Msg_Type, isArchive);
                };
                // Each context change replaces the cell's Archive entry with one for the new message.
                viewCell.ContextActions.Clear();
                viewCell.ContextActions.Add(actionArchive);
            }
            
        }

        private void MsgArchive_Tapped(object sender, EventArgs e)
        {
            // Opens InboxView, passing true to its constructor, on the master-detail page's stack.
            CytaRex.XamarinApplication.MDPage.Detail.Navigation.PushAsync(new InboxView(true));
        }
    }
}
