/*
 * Lets the user write a message of at most 256 characters and send it through a view model
 * supplied by the caller, with a tappable checkbox image that sets whether a mail copy is
 * requested. Alerts from the view model are shown as dialogs, and the editor is cleared only after
 * a successful send.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


using Microsoft.AppCenter.Analytics;

namespace CytaRex
{
    public partial class SendDoctorMessage : ContentPage
    {
        private SendMsgViewModel viewModel;
        /// <summary>
        /// Static, so the checkbox state carries over between page instances; the view model flag
        /// changes only on tap.
        /// </summary>
        public static bool isChecked = false;

        public SendDoctorMessage(SendMsgViewModel viewModelP)
        {
            Analytics.TrackEvent("SendMessage-View");

            InitializeComponent();

            viewModel = viewModelP;
            BindingContext = viewModel;

            bindViewModel();
        }
        private void bindViewModel()
        {
            this.viewModel.fireAlert += (String title, String text) =>
            {
                this.DisplayAlert(title, text, Localization.Messages1.Accept);
            };
        }

        /// <summary>
        /// Toggles the checkbox: starting unchecked, it shows chked.png, sets IsSendMailChked to
        /// true and leaves isChecked true.
        /// </summary>
        private void TapGestureRecognizer_OnTapped(object sender, EventArgs e)
        {
            string imgPath = "";
            if (isChecked)
            {
                imgPath = "unchked.png";
                viewModel.IsSendMailChked = false;
            }
            else
            {
                imgPath = "chked.png";
                viewModel.IsSendMailChked = true;
            }
            isChecked = !isChecked;
            // The same image file is used on every platform.
            imgRemember.Source = Device.OnPlatform(ImageSource.FromFile(imgPath), ImageSource.FromFile(imgPath), ImageSource.FromFile(imgPath));
        }

        /// <summary>
        /// async void, so a failed send leaves the typed text in place.
        /// </summary>
        public async void SendMessage()
        {
            if (await viewModel.SendMsg())
            {
                this.EditorField.Text = "";
            }
        }

        private void sendLabelTapped(object sender, EventArgs e)
        {
            this.SendMessage();
        }

        void Editor_OnTextChanged(object sender, TextChangedEventArgs c)
        {
            // The counter shows the length before trimming: at 257 characters it reads "257 /
            // 256", the last character is removed, and setting Text raises this handler again,
            // which then shows "256 / 256".
            this.labelCount.Text = EditorField.Text.Length.ToString() + " / 256";
            var editor = sender as Editor;
            var char1 = editor.Text;
            if (char1.Length > 256)
            {
                char1 = char1.Remove(char1.Length - 1);
                editor.Text = char1;
                editor.Unfocus();
            }

            // Send stays disabled while the editor is empty.
            if (this.EditorField.Text == null || this.EditorField.Text == "")
            {
                this.SendButton.IsEnabled = false;
            }
            else
            {
                this.SendButton.IsEnabled = true;
            }
        }

    }
}
