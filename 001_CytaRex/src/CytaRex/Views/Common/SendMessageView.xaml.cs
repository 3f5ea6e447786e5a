/*
 * A Xamarin.Forms page for composing and sending a message, which takes doctor, course (CRN), term
 * and optional student values from Shell query parameters. The constructor makes a
 * SendMessageViewModel the binding context. OnAppearing shows a recipient label when a student
 * name was passed. The send handler checks the text, hands the query values to viewModel.SendMsg
 * and reports the result in alerts. The text-changed handler keeps a counter against a
 * 256-character limit and enables or disables the send button to match, while the checkbox handler
 * copies its state into the view model.
 */
using CytaRex.Services.Common;
using CytaRex.ViewModels.Common;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CytaRex.Models.Common;
using Microsoft.AppCenter.Analytics;
using Plugin.StoreReview;

namespace CytaRex.Views.Common
{
    [QueryProperty(nameof(DID), "Doctor_ID")]
    [QueryProperty(nameof(CRN), "CRN")]
    [QueryProperty(nameof(Term), "Term")]
    [QueryProperty(nameof(SID), "Student_ID")]
    [QueryProperty(nameof(SName), "Student_Name")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SendMessageView : ContentPage
    {
        SendMessageViewModel viewModel;
        Schedule S;
        /// <summary>
        /// Set the first time the text goes over 256 characters, so the over-limit block runs once
        /// until the text is back at 256 or fewer.
        /// </summary>
        bool checkentry;
        /// <summary>
        /// Static, so its value is shared by every instance of this page and kept between visits;
        /// it is flipped on each checkbox change rather than copied from the checkbox.
        /// </summary>
        public static bool isChecked;
        /// <summary>
        /// Static copy of the send button's enabled state, written by the text-changed handler.
        /// </summary>
        public static bool SButton;
        private string _DID;
        public string DID
        {
            get
            {
                return _DID;
            }
            set
            {
                _DID = value;
            }
        }


        private string _CRN;
        public string CRN
        {
            get
            {
                return _CRN;
            }
            set
            {
                _CRN = value;
            }
        }
        private string _Term;
        public string Term
        {
            get
            {
                return _Term;
            }
            set
            {
                _Term = value;
            }
        }
        private string _SID;
        public string SID
        {
            get
            {
                return _SID;
            }
            set
            {
                _SID = value;
            }
        }
        private string _SName;
        public string SName
        {
            get
            {
                return _SName;
            }
            set
            {
                _SName = value;
            }
        }


        public string St { get; set; }
        /// <summary>
        /// Worked out again on every send: true only when a Student_ID query value was supplied.
        /// </summary>
        bool OneSTU;
        private BaseView baseView = new BaseView();
        public SendMessageView()
        {
            try
            {
                Analytics.TrackEvent("SendMessageView-View");
            InitializeComponent();
            viewModel = new SendMessageViewModel();
            BindingContext = viewModel;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        protected override void OnAppearing()
        {
            try
            {
                // SName stays null when no Student_Name parameter was given, and then the
                // recipient label is hidden.
                string stName = SName;
                if (stName != null)
                {
                    ToSTUName.IsVisible = true;
                    ToSTUName.Text = "إلى:" + stName;
                }
                else
                {
                    ToSTUName.IsVisible = false;
                    ToSTUName.Text = null;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        void isChecked_SendEmail(object sender, CheckedChangedEventArgs e)
        {
            try
            {
                if (Checked.IsChecked)
                {
                    viewModel.IsSendMailChked = true;
                }
                else
                {
                    viewModel.IsSendMailChked = false;
                }
                isChecked = !isChecked;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        async void SendMessageClicked(object sender, EventArgs e)
        {
            try
            {
                // The button is disabled and the indicator shown before any await to block repeat
                // taps; every exit path, including empty text and exceptions, turns them back.
                SendButton.IsEnabled = false;
                LoadingIndicatorFrame.IsVisible = true;
                string mess = message.Text;
                OneSTU = false;
                // Null or empty text gets an alert and sends nothing, but text made only of
                // whitespace passes this check.
                if (string.IsNullOrEmpty(mess))
                {
                    await DisplayAlert(" ", "الرجاء ادخال نص الرسالة ", "OK");
                    SendButton.IsEnabled = true;
                    LoadingIndicatorFrame.IsVisible = false;
                    return;
                }
                if (SID != null)
                {
                    OneSTU = true;       
               }
                // Any of DID, SID, CRN and Term may be null if its query parameter was not given;
                // they are passed on unchanged.
                if (await viewModel.SendMsg(mess, DID, SID, CRN, Term, OneSTU))
                {
                    await DisplayAlert(" ", "تم الارسال  ", "OK");
                    // The editor is cleared and a store review requested only after a successful
                    // send, so failed text stays for another try.
                    message.Text = "";
                    await baseView.RequestAppReview();
                }
                else
                {
                    await DisplayAlert(" ", "لم يتم ارسال الرسالة  ", "OK");
                }
                SendButton.IsEnabled = true;
                LoadingIndicatorFrame.IsVisible = false;
            }
            catch (Exception ex)
            {
                SendButton.IsEnabled = true;
                LoadingIndicatorFrame.IsVisible = false;
                ExceptionHandler.ExcCatch(ex);
            }
        }
        async void message_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                LabelEditorLength.Text = (message.Text.Length).ToString() + " / 256";
                var editor = sender as Editor;
                var text = editor.Text;
                // Example: typing the 257th character sets checkentry, reassigns the text,
                // unfocuses the editor and turns the counter red. The reassignment raises
                // TextChanged again, and checkentry keeps that nested call from repeating this
                // block.
                if (text.Length > 256 && !checkentry)
                {
                    checkentry = true;
                    editor.Text = string.Format(string.Format(provider: System.Globalization.CultureInfo.InvariantCulture, text));
                    editor.Unfocus();
                    LabelEditorLength.Text = (message.Text.Length).ToString() + " / 256";
                    LabelEditorLength.TextColor = Color.Red;
                  
                }
                // At 256 or fewer characters the button is enabled and green and checkentry is
                // cleared; above 256 it stays disabled.
                if (text.Length <= 256)
                {
                    LabelEditorLength.TextColor = Color.Black;
                    checkentry = false;
                    SButton = SendButton.IsEnabled = true;
                    SendButton.BackgroundColor = Color.FromHex("12BA7E");
                }
                else
                {
                    SButton = SendButton.IsEnabled = false;
                    SendButton.BackgroundColor = Color.FromHex("GrayColor");
                }
                
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }
    }

}
