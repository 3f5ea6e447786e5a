/*
 * Lets the user write a note of up to 50 characters on an e-transaction and send it through an
 * ETransDetailsViewModel. When employee numbers were passed in, the note goes out as a transfer to
 * them; otherwise it goes out as a reply. Each constructor wires the view model's alert event to a
 * dialog and its closePage event to navigation that drops pages beneath this one and then pops it.
 * The text-changed handler keeps the counter, the length cap and the send button in step.
 */
using Xamarin.Forms;
using CytaRex.ViewModels;
using PELDADOR.Models;
using System;
using CytaRex.Localization;
using LocalEtransAddNotesView = CytaRex.Localization.LocalEtransAddNotesView;
using Analytics = Microsoft.AppCenter.Analytics.Analytics;

namespace CytaRex.Forms.NewServices
{
    public partial class EtransAddNotesView : ContentPage
    {
        ETransDetailsViewModel vm;
        ETransaction eTransaction;
        string selectedeTransProcedure;
        string[] EMP_NO;
        public EtransAddNotesView(ETransaction _eTransaction, string _selectedeTransProcedure)
        {
            InitializeComponent();
            vm = new ETransDetailsViewModel();
            this.BindingContext = vm;
            eTransaction = _eTransaction;
            selectedeTransProcedure = _selectedeTransProcedure;
            vm.ShowResponseAlert += delegate (string response)
            {
                DisplayAlert(LocalEtransAddNotesView.LBLAlert, response, "OK");
            };
            vm.closePage += async () =>
            {
                // Count - 2 is the page just below this one, read from this page's stack but
                // removed through the master-detail Detail navigation; with [A, B, this], B goes
                // and the pop returns to A.
                XamarinApplication.MDPage.Detail.Navigation.RemovePage(Navigation.NavigationStack[Navigation.NavigationStack.Count - 2]);
                await XamarinApplication.MDPage.Detail.Navigation.PopAsync();
            };
            Analytics.TrackEvent("ETransDetails-View-DoETransAddNotes");
        }

        public EtransAddNotesView(ETransaction _eTransaction, string _selectedeTransProcedure, string[] _EMP_No)
        {
            InitializeComponent();
            vm = new ETransDetailsViewModel();
            this.BindingContext = vm;
            eTransaction = _eTransaction;
            selectedeTransProcedure = _selectedeTransProcedure;
            EMP_NO = _EMP_No;
            vm.ShowResponseAlert += delegate (string response)
            {
                DisplayAlert(LocalEtransAddNotesView.LBLAlert, response, "OK");
            };
            vm.closePage += async () =>
            {
                // Removing index Count - 2 twice drops the two pages beneath this one: with [A, B,
                // C, this], C then B go and the pop lands on A, so the stack needs at least three
                // pages.
                Navigation.RemovePage(Navigation.NavigationStack[Navigation.NavigationStack.Count - 2]);
                Navigation.RemovePage(Navigation.NavigationStack[Navigation.NavigationStack.Count - 2]);
                await Navigation.PopAsync();
            };
            Analytics.TrackEvent("ETransDetails-View-DoETransAddNotes-Emp_No");
        }

        void Editor_OnTextChanged(Object sender, TextChangedEventArgs c)
        {
            labelCount.Text = EditorField.Text.Length.ToString() + " / 50";

            var DataEntry = sender as Editor;
            var enteredText = DataEntry.Text;
            // Only the last character is cut, but setting Text re-fires this handler, so an
            // overshooting paste shrinks step by step, e.g. 53 to 52, 51, 50.
            if (enteredText.Length > 50)
            {
                enteredText = enteredText.Remove(enteredText.Length - 1);
                DataEntry.Text = enteredText;
                DataEntry.Unfocus();
            }
            if (EditorField.Text != null && EditorField.Text != "")
            {
                SendButton.IsEnabled = true;
            }
            else
                SendButton.IsEnabled = false;

        }

        /// <summary>
        /// On any exception from either call, shows an error dialog and unwinds two pages plus this
        /// one, as the employee-number constructor's closePage does.
        /// </summary>
        private async void sendLabelTapped(object sender, EventArgs e)
        {
            try
            {
                if (EMP_NO != null)
                {
                    await vm.DoETransTransfer(eTransaction.U_NO, eTransaction.TRANS_NO, eTransaction.U_YEAR, eTransaction.TABLENAME, selectedeTransProcedure, eTransaction.DEPT_CODE, EMP_NO, EditorField.Text);
                }
                else
                    await vm.DoETransReply(eTransaction.U_NO, eTransaction.TRANS_NO, eTransaction.U_YEAR, eTransaction.TABLENAME, selectedeTransProcedure, eTransaction.DEPT_CODE, EditorField.Text);
            }
            catch (Exception)
            {
                await DisplayAlert(LocalEtransAddNotesView.LBLError, LocalEtransAddNotesView.LBLErrorAlert, "OK");
                Navigation.RemovePage(Navigation.NavigationStack[Navigation.NavigationStack.Count - 2]);
                Navigation.RemovePage(Navigation.NavigationStack[Navigation.NavigationStack.Count - 2]);
                await Navigation.PopAsync();
            }
        }
    }
}
