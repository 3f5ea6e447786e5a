using System;
using PELDADOR.Enums;
using PELDADOR.Models;
using CytaRex;
using CytaRex.Forms;
using CytaRex.Localization;
using CytaRex.ViewModels;
using Microsoft.AppCenter.Analytics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XLabs.Forms.Controls;


using Microsoft.AppCenter.Crashes;

namespace PELDADOR.Forms
{
    public partial class InboxView : ContentPage
    {
        InboxViewModel inboxViewModel;
        bool isLoadedBefore;
        bool isArchive;

        CytaRex.IFormNavigation navigation;

        public InboxView()
        {
            InitializeComponent();
            Analytics.TrackEvent("Inbox-View");

            commonInit();
        }

        public InboxView(bool _isArchive)
        {
            InitializeComponent();
            Analytics.TrackEvent("Inbox-View");

            commonInit();

            isArchive = _isArchive;

            if(_isArchive || UserHelper.sharedHelper().userType == (int)UserType.Employee || UserHelper.sharedHelper().userType == (int)UserType.CompanyEmployee)
            {
                MsgArchive.IsVisible = false;
            }
        
            if (_isArchive)
            {
                PageTitle.Text = LocalInbox.LBLInboxArchive;
            }
        }


        public InboxView(CytaRex.IFormNavigation navigation)
        {
            InitializeComponent();
            
            commonInit();

            this.navigation = navigation;
        }
        
        
        void commonInit()
        {    
            inboxViewModel = new InboxViewModel();
            BindingContext = inboxViewModel;
            inboxViewModel.fireAlert +=  delegate(string title, string text){
                
                DisplayAlert(title,text, Messages1.Accept);
            };
            inboxViewModel.dataLoaded += delegate {

                if (inboxViewModel.InboxItems != null && inboxViewModel.InboxItems.Count > 0)
                {
                    NoResultLabel.IsVisible = false;
                }
                else
                {
                    NoResultLabel.IsVisible = true;
                }
            };
        }


        protected override async void OnAppearing()
        {
            try
            {
                inboxViewModel.LoadInboxAndroid(isArchive);
            }

            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        void InboxList_OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            Table Inbox_message = e.Item as Table;
            Analytics.TrackEvent("Inbox-View-SelectMessage-Action");
            CytaRex.XamarinApplication.MDPage.Detail.Navigation.PushAsync(new MessagesDetailsView(Inbox_message, "inbox"));

            if (e.Item == null) { return; }

            ((ListView)sender).SelectedItem = null; //un select the cell
        }

        void OnBindingContextChanged(object sender, EventArgs e)
        {
            base.OnBindingContextChanged();
            var cell = (ViewCell)sender;
            if (cell.BindingContext == null)
            { return; }
            
            if (!isArchive)
            {
                var archive = new MenuItem { Text = "Archive" };
                var Msg_items = cell.BindingContext as Table;
                archive.Clicked += delegate (object s, EventArgs ev)
                {
                    string id = Msg_items.Msg_ID.ToString();
                    inboxViewModel.ArchiveMsgs(id, Msg_items.Msg_Type, isArchive);
                };
                cell.ContextActions.Clear();
                cell.ContextActions.Add(archive);
            }
        }

        void MsgArchive_Tapped(object sender, EventArgs e)
        {

            CytaRex.XamarinApplication.MDPage.Detail.Navigation.PushAsync(new InboxView(true));
        }

    }
}
