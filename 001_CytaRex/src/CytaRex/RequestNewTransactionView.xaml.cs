/*
 * Form for filing a new request, made of two pickers for a main status and a sub-status plus an
 * editor for the text. Picking a main status stores its MRULES_ID and calls the view model's
 * SubStatus. Picking a sub-status stores its SRULES_ID. Submit calls RequestNewTransaction only
 * when both IDs are set and the text is 1 to 240 characters long. Replies come back through
 * ShowResponseAlert.
 */
using Microsoft.AppCenter.Analytics;
using CytaRex.Localization;
using CytaRex.ViewModels;
using System;
using Xamarin.Forms;

namespace CytaRex
{
    public partial class RequestNewTransactionView : ContentPage
    {
        RequestNewTransactionViewModel ViewModel = new RequestNewTransactionViewModel();

        public RequestNewTransactionView()
        {
            InitializeComponent();

            this.BindingContext = ViewModel;
            // The view model raises this with a message string, which is shown under the localized
            // alert title.
            ViewModel.ShowResponseAlert += (Response) =>
            {
                DisplayAlert(LocalRequestNewTransactionView.LBLAlert, Response, "OK");
            };

            this.MainStatusPicker.SelectedIndexChanged += (object sender, EventArgs e) =>
            {
                var pickerBasic = (Picker)sender;
                int selectedIndex = pickerBasic.SelectedIndex;
                // The index is stored as a string on the view model and then parsed back to look
                // up the chosen entry in BasicStatusList.
                ViewModel.MainRuleindex = selectedIndex.ToString();
                var selectedBasicVairable = ViewModel.BasicStatusList[Int32.Parse(ViewModel.MainRuleindex)];
                ViewModel.MainRuleID = Convert.ToString(selectedBasicVairable.MRULES_ID);
                ViewModel.SubStatus();
            };

                this.SubStatusPicker.SelectedIndexChanged += (object sender, EventArgs e) =>
            {
                var picker = (Picker)sender;
                int selectedIndex = picker.SelectedIndex;
                // A new sub-status list resets the picker to -1: nothing is chosen any more.
                if (selectedIndex == -1)
                {
                    ViewModel.SubRuleID = null;
                    return;
                }
                // MainRuleindex is written here with the sub-list index. Submit reads only the two
                // ID fields.
                ViewModel.MainRuleindex = selectedIndex.ToString();
                var selectedMainVairable = ViewModel.SubStatusList[Int32.Parse(ViewModel.MainRuleindex)];
                ViewModel.SubRuleID = Convert.ToString(selectedMainVairable.SRULES_ID);
            };



        }
        void EditorTextChanged(object sender, EventArgs e)
        {
            for (int i = 240; i > 0; i--)
            {
                var editor = (Editor)sender;
                int length = editor.Text.Length;
                int maxLength = 240;
                // Shows the characters left out of 240. For example, 200 typed characters show 40,
                // and 250 show -10, which btn_submit then rejects.
                int res = maxLength - length;          
                lenghtnum.Text = LocalRequestNewTransactionView.LBLTxtLeft + res;
                var nums = maxLength - 1;
            }
        }

        void btn_submit(System.Object sender, System.EventArgs e)
        {
            // The checks run in this order, and each stops at its own alert: missing IDs, then
            // text over 240, then empty text. For example, a 300-character text with both pickers
            // set gets the too-long alert.
            if ( ViewModel.MainRuleID == null || ViewModel.SubRuleID == null)
            {
                DisplayAlert(
                    LocalRequestNewTransactionView.LBLAlert,
                    LocalRequestNewTransactionView.LBLChooseMandatory, "OK");
                return;
            }
            if (ViewModel.Requesttext.Length > 240)
            {
                DisplayAlert(
                    LocalRequestNewTransactionView.LBLAlert,
                    LocalRequestNewTransactionView.LBLTxtTooLong, "OK");
                return;
            }
            if ( ViewModel.Requesttext.Length == 0)
            {
                DisplayAlert(
                    LocalRequestNewTransactionView.LBLAlert,
                    LocalRequestNewTransactionView.LBLSubjectMissing, "OK");
                return;
            }

            ViewModel.RequestNewTransaction();
        }
    }
}
