/*
 * Lists the messages of one inbox kind through a view model that starts loading them as soon as
 * the page is built. Tapping a row pushes a details page for that message onto the main detail
 * navigation. Only when the kind is "Inbox" does each cell get an Archive context action, which
 * archives the message through the view model, removes it from the bound list and shows a
 * confirmation. If archiving throws, the error is logged and passed on through the fireAlert
 * event.
 */
using System;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using CytaRex.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PELDADOR.Models;
using CytaRex.Localization;
using System.Collections.Generic;

namespace CytaRex.Forms
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MassagesInboxView : ContentPage
    {
        #region Delegates
        /// <summary>
        /// Raised with an empty title and a localized network-error text when archiving a message
        /// throws.
        /// </summary>
        public event FireAlert fireAlert;
        public delegate void FireAlert(string title, string alert);


        #endregion
        /// <summary>
        /// Exactly "Inbox" turns on the Archive action; the value is also passed to loading and to
        /// the details page.
        /// </summary>
        private string inboxType = null;
        MassagesInboxViewModel MsgVM = new MassagesInboxViewModel();
        public MassagesInboxView(string InboxType)
        {

            InitializeComponent();
            BindingContext = MsgVM;
            inboxType = InboxType;
            MsgVM.GetMassages(inboxType);
        }

        void InboxList_OnItemTapped(object sender, ItemTappedEventArgs e)
        {

            var Mess = e.Item as Table;
            Analytics.TrackEvent("Inbox-View-SelectMessage-Action");

            XamarinApplication.MDPage.Detail.Navigation.PushAsync(new MessagesDetailsView(Mess, inboxType));
            if (e.Item == null)
                return;
            ((ListView)sender).SelectedItem = null;
        }

        private void OnBindingContextChanged(object sender, EventArgs e)
        {
            base.OnBindingContextChanged();

            var viewCell = (ViewCell)sender;
            if (viewCell.BindingContext == null)
                return;
            if (inboxType == "Inbox")
            {
                var Archive = new MenuItem { Text = "Archive" };
                AutomationProperties.SetIsInAccessibleTree(Archive, true);
                AutomationProperties.SetName(Archive, CytaRex.Localization.LocalInbox.LBLInboxArchive);
                Archive.Text = CytaRex.Localization.LocalInbox.LBLInboxArchive;
                // The cell's message is captured here, so a later click archives the message the
                // action was built for.
                Table Msg_items = viewCell.BindingContext as Table;
                Archive.Clicked += (object s, EventArgs ev) =>
                {
                    string UID = Msg_items.Msg_ID.ToString();

                    try
                    {
                        MsgVM.ArchiveMsgs(UID, Msg_items.Msg_Type);
                        // The row leaves the list only if ArchiveMsgs returns without throwing.
                        MsgVM.InboxItems.Remove(Msg_items);
                        DisplayAlert(CytaRex.Localization.LocalInbox.LBLConfirm, CytaRex.Localization.LocalInbox.LBLMoveToArch, CytaRex.Localization.Messages1.Accept);
                    }
                    catch (Exception ex)
                    {
                        Crashes.TrackError(ex);
                        this.fireAlert("", CytaRex.Localization.Messages.NetworkError);
                    }
                };
                // Clearing first keeps a rebound cell from collecting a second Archive item.
                viewCell.ContextActions.Clear();
                viewCell.ContextActions.Add(Archive);
            }
        }
    }
}
