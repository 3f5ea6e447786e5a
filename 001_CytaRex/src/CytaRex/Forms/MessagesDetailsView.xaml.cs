/*
 * Shows one inbox message and lets the user reply to it. The constructor keeps the selected row,
 * binds a new details view model and updates the app's message counter from the row's status. It
 * then starts loading the content without waiting, and the label is filled once the fetch
 * finishes. A reply is typed into an editor capped at 256 characters and is sent with the stored
 * message id and type. After a successful send the content is reloaded and the editor is cleared.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PELDADOR.Models;
using XLabs.Forms.Controls;
using CytaRex.Interfaces;
using Microsoft.AppCenter.Analytics;
using CytaRex.ViewModels;
using CytaRex.Localization;

namespace CytaRex.Forms
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MessagesDetailsView : ContentPage
    {
        private PELDADOR.Models.Table selectedMessage;
        private string inboxType;
        public string msgId { get; set; }
        public string msgType { get; set; }

        private MessagesDetailsViewModel msgDetailsViewModel;
        private SendMsgViewModel sendReplyVM;

        public MessagesDetailsView(PELDADOR.Models.Table selectedMessage, string inboxType)
            
        {
            
            InitializeComponent();
            this.selectedMessage = selectedMessage;
            this.inboxType = inboxType;
            msgDetailsViewModel = new MessagesDetailsViewModel();
            BindingContext = msgDetailsViewModel;

            // These two values are copied into the reply view model, so a reply targets this
            // message.
            msgId = selectedMessage.Msg_ID.ToString()??"";
            msgType = selectedMessage.Msg_Type;

            //refresh messages count
            XamarinApplication.s.refreshMsgCounter(selectedMessage.Status);
            getContentAsync();

            MsgReplies.ItemSelected += DeselectItem;
        }


        private async void getContentAsync()
        {
            await msgDetailsViewModel.getmsginfo(selectedMessage);
            // Msg_content is only read after getmsginfo has finished, so the label shows the
            // fetched text.
            MSGLBL.Text = msgDetailsViewModel.Msg_content;
        }
        private void CopyTextMsg(object sender, EventArgs e)
        {
            // The sender must be a Label. Its text goes to the platform clipboard service resolved
            // through DependencyService.
            string textToCopy = (sender as Label).Text;
            DependencyService.Get<ICopyClipBoard>().CopyToClipboard(textToCopy); 
        }

        //Deselect item (previously selected) from listview 
        public void DeselectItem(object sender, EventArgs e)
        {
            ((ListView)sender).SelectedItem = null; // de-select the row
        }

        public async void SendReply()
        {
            Analytics.TrackEvent("InboxDetails-View-Reply-Action");
            // The popup stays visible while SendMsg runs and is hidden whatever the result.
            LoadingPopUp.IsVisible = true;
            var sendReplyVM = new SendMsgViewModel(null);

            // Alerts raised by the view model appear on this page with the localized Accept
            // button.
            sendReplyVM.fireAlert += async (title, text) => {
                await DisplayAlert(title, text, Messages1.Accept);
            };

            sendReplyVM.isReply = true;
            sendReplyVM.msgId = msgId;
            sendReplyVM.msgType = msgType;
            sendReplyVM.message = sendEditor.Text;
            new SendDoctorMessage(sendReplyVM);
            sendReplyVM.IsSendMailChked = true;

            bool finsh = await sendReplyVM.SendMsg();
            LoadingPopUp.IsVisible = false;
            
            // Only a successful send refreshes the content and clears the draft.
            if (finsh == true)
            {
                getContentAsync();
                sendEditor.Text = "";

            }

        }
        
        private void sendLabelTapped(object sender, EventArgs e)
        {
            SendReply();
        }     
        private void Editor_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            labelCount.Text = sendEditor.Text.Length+"/256";
            var editor = sender as Editor;
            var text = editor.Text;
           
            // Typing a 257th character removes only the last one, which leaves 256. Setting Text
            // raises this handler again, and that second pass sees 256 and stops.
            if(text.Length > 256)
            {
                text = text.Remove(text.Length - 1);
                editor.Text = text;
                editor.Unfocus();
            }
            // Send stays disabled while the editor is null or empty.
            if (sendEditor.Text == null || sendEditor.Text == "")
                sendbtn.IsEnabled = false;
            else
                sendbtn.IsEnabled = true;
        }
    }
}
