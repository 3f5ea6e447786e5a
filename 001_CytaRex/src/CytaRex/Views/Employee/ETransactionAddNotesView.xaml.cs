/*
 * A page where an employee writes a note of up to 256 characters for an electronic transaction and
 * sends it through the details view model. The constructor stores the transaction, the chosen
 * procedure and the transfer targets, and the send handler later uses them to pick between a reply
 * and a transfer.
 */
using Microsoft.AppCenter.Analytics;
using CytaRex.Models.Employee;
using CytaRex.Services.Common;
using CytaRex.ViewModels.Employee;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CytaRex.Views.Employee
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ETransactionAddNotesView : ContentPage
    {
        /// <summary>
        /// Serves as the page's binding context and makes the reply or transfer call.
        /// </summary>
        ETransactionDetailsViewModel vm = new ETransactionDetailsViewModel();
        public ElectronicTransactionsModel ETransaction;
        public string SelectedProcedure;
        public List<string> TransferTo;
        public ETransactionAddNotesView(ElectronicTransactionsModel ETransaction, string SelectedProcedure, List<string> TransferTo)
        {
            try
            {
                Analytics.TrackEvent("ETransactionAddNotesView-View");
                InitializeComponent();
                BindingContext = vm;
                this.ETransaction = ETransaction;
                this.SelectedProcedure = SelectedProcedure;
                this.TransferTo = TransferTo;
            }
            catch (System.Exception ex) { ExceptionHandler.ExcCatch(ex); }
        }

        private async void Message_TextChanged(object sender, TextChangedEventArgs e)
        {
            LabelEditorLength.Text = Message.Text.Length + " / 256";
            var Editor = sender as Editor;
            // Over the limit, the alert shows and the previous text is restored, which raises this
            // handler again with the shorter text.
            if (Editor.Text.Length > 256)
            {
                await DisplayAlert(" ", " الرجاء ادخال نص لا يتجاوز 256 حرف ", "OK");
                Editor.Text = e.OldTextValue;
            }
        }

        private async void SendBtn_Clicked(object sender, System.EventArgs e)
        {
            try
            {
                // A null or empty target list means a reply. The return keeps a transfer from also
                // running.
                if (TransferTo == null || TransferTo.Count == 0)
                {
                    await vm.DoETransReply(ETransaction.U_NO, ETransaction.TRANS_NO, ETransaction.U_YEAR, ETransaction.TABLENAME, SelectedProcedure, ETransaction.DEPT_CODE, Message.Text);
                    return;
                }

                await vm.DoETransTransfer(ETransaction.U_NO, ETransaction.TRANS_NO, ETransaction.U_YEAR, ETransaction.TABLENAME, SelectedProcedure, ETransaction.DEPT_CODE, TransferTo, Message.Text);
            }
            catch (System.Exception ee)
            {
                ExceptionHandler.ExcCatch(ee);
            }
        }
    }
}
