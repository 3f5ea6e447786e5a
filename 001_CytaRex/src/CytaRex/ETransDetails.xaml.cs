/*
 * Shows one electronic transaction: the constructor fills labels straight from the ETransaction it
 * receives, builds the view model from that transaction's keys, and waits for DataIsFilled to fill
 * the owner, procedure picker, attachments and comment. The Procedure_ID chosen in the picker is
 * kept in selectedeTransProcedure and handed to the reply and transfer pages. Tapping an
 * attachment fetches it from the view model as base64, decodes it and saves it through the
 * platform's ISaveFile service. Acknowledging asks for confirmation first, and transferring loads
 * employee lists before opening the employee list page. Each action records an App Center
 * Analytics event.
 */
using PELDADOR.Models;
using Microsoft.AppCenter.Analytics;
using CytaRex.CustomViews;
using CytaRex.Interfaces;
using CytaRex.ViewModels;
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using System.Net.Http;
using CytaRex.Forms.NewServices;
using Xamarin.Essentials;

namespace CytaRex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ETransDetails : ContentPage
    {
        ETransDetailsViewModel vm;
        ETransaction eTransaction;
        string selectedeTransProcedure;
        private string filepath;
        public ETransDetails(ETransaction ETransaction)
        {
            InitializeComponent();
            eTransaction = ETransaction;
            BindingContext = vm;

            vm = new ETransDetailsViewModel(ETransaction.DEPT_CODE, ETransaction.U_YEAR,
                ETransaction.U_NO, ETransaction.TRANS_NO, ETransaction.TABLENAME, ETransaction.DEPT_CODE1);

            uNumLable.Text = (ETransaction.U_NO ?? "");
            dateLable.Text = (ETransaction.UX_DATE ?? "");
            // Any run of whitespace, newlines included, becomes one space and the ends are
            // trimmed, so "Annual\n  report " shows as "Annual report"; a null subject shows as
            // "".
            subLable.Text =
                Regex.Replace(ETransaction.U_SUBJ ?? "", "\\s+", " ").Trim();
            senderNameLable.Text = Regex.Replace(ETransaction.SENDERNAME ?? "", "\\s+", " ").Trim();
            transNumLable.Text = (ETransaction.TRANS_NO ?? "");
            typeLable.Text = ETransaction.TABLENAME_Text ?? "";

            vm.ShowResponseAlert += async (response) =>
            {
                await DisplayAlert(Localization.Employee.LocalETransDetails.LBLAlert, response, "OK");
            };
            // When the view model asks to close, this page is popped off its navigation stack.
            vm.closePage += async () => { await Navigation.PopAsync();};
            // Runs when the view model reports its data loaded: it hides the loading popup and
            // fills the parts that depend on the fetched details.
            vm.DataIsFilled += delegate ()
            {
                LoadingPopUp.IsVisible = false;
                ownerLable.Text = Regex.Replace(vm.ETransDetails.OWNER_DEPT ?? "", "\\s+", " ").Trim();

                eTransProcedurePicker.ItemsSource = vm.eTransProcedure;
                // The first procedure is selected by default. selectedeTransProcedure holds the
                // chosen procedure's Procedure_ID, the value reply and transfer receive.
                eTransProcedurePicker.SelectedIndex = 0;
                selectedeTransProcedure = ((ETransProcedure)eTransProcedurePicker.SelectedItem)?.Procedure_ID ?? "";
                //handling the altachments
                if (vm.ETransFiles.Count > 0)
                {
                    AttachmentList.IsVisible = true;
                    AttachmentList.ItemsSource = vm.ETransFiles;
                    AttachmentList.HasUnevenRows = true;
                }
                else
                {
                    AttachmentText.IsVisible = true;
                    AttachmentText.Text = Localization.Employee.LocalETransDetails.LBLNoAttatch;
                }
                //handling the comment
                if (vm.ETransDetails.COMMENT != null && vm.ETransDetails.COMMENT != "")
                {
                    explainInfoText.Text = vm.ETransDetails.COMMENT.Trim();
                }
                else
                {
                    explainInfoText.Text = Localization.Employee.LocalETransDetails.LBLNoDescription;
                }

            };

            // Keeps the stored procedure ID in step with the picker. When nothing is selected, it
            // becomes "".
            eTransProcedurePicker.SelectedIndexChanged += (sender, e) => {
                var myPicker = (Picker)sender;
                selectedeTransProcedure = ((ETransProcedure)myPicker.SelectedItem)?.Procedure_ID ?? "";
            };
            Analytics.TrackEvent("ETransDetails-View");
        }

        /// <summary>
        /// A null selection is ignored; this also covers the event raised when the handler itself
        /// clears the selection at the end, and that clearing lets the same attachment be tapped
        /// again.
        /// </summary>
        public async void downloadFile(object sender, SelectedItemChangedEventArgs e)
        {

            if (e.SelectedItem == null)
               return;
           ETransFile item = (ETransFile)e.SelectedItem;

            try {
                LoadingPopUp.IsVisible = true;
                await LoadAndDisplayPDF(item);
                LoadingPopUp.IsVisible = false;
            } catch (Exception) {
                LoadingPopUp.IsVisible = false;
                await DisplayAlert(Localization.Employee.LocalETransDetails.LBLAlert, Localization.Messages.NetworkError, "OK");
            }
            ((ListView)sender).SelectedItem = null;
            Analytics.TrackEvent("ETransDetails-View-Download");
        }

        public async Task<string> LoadAndDisplayPDF(ETransFile itemSelected)
        {
            // The attachment is requested by its ID, version and kind, and the reply is a base64
            // string that is decoded to bytes and saved under ATTCH_NAME.
            string encodedString = await vm.DownloadETransAttFile(itemSelected.ATTCH_ID, itemSelected.ATTCH_VERSION, itemSelected.ATTCH_KND);
            byte[] retvalue = Convert.FromBase64String(encodedString);
            await DependencyService.Get<ISaveFile>().SaveFiles(itemSelected.ATTCH_NAME, retvalue);
            Analytics.TrackEvent("ETransDetails-View-LoadPDF");
            return filepath;
        }

        public async void DoETransKnown(object sender, EventArgs e)
        {
            // DisplayAlert with accept and cancel text returns true only when the localized Yes
            // button is pressed.
            if (await DisplayAlert(Localization.Employee.LocalETransDetails.LBLSure,
                                    Localization.Employee.LocalETransDetails.LBLQuesion,
                                    Localization.Employee.LocalETransDetails.LBLYes,
                                    Localization.Employee.LocalETransDetails.LBLNo))
            {
                LoadingPopUp.IsVisible = true;
                vm.DoETransKnown(eTransaction.U_NO, eTransaction.TRANS_NO, eTransaction.U_YEAR, eTransaction.TABLENAME);
                Analytics.TrackEvent("ETransDetails-View-DoETransKnown");
                LoadingPopUp.IsVisible = false;
            }
        }

        public async void DoETransReply(object sender, EventArgs e)
        {
            // The reply page is pushed on the detail page's navigation stack of the app's
            // master-detail page, not on this page's own Navigation, and it receives the
            // transaction and the chosen procedure ID.
            await XamarinApplication.MDPage.Detail.Navigation.PushAsync(new EtransAddNotesView(eTransaction,selectedeTransProcedure));
        }

        public async void DoETransTransfer(object sender, EventArgs e)
        {
            // The popup stays visible while employees load; on failure it is hidden, an alert is
            // shown and the method returns without navigating.
            LoadingPopUp.IsVisible = true;
            try {
                await vm.getEmployeeList(eTransaction.DEPT_CODE1, eTransaction.SECT_CODE1);
            } catch (Exception) {
                LoadingPopUp.IsVisible = false;
                await DisplayAlert(Localization.Employee.LocalETransDetails.LBLAlert, Localization.Messages.NetworkError, "OK");
                return;
            }

            // The employee list page gets three lists read from the view model after
            // getEmployeeList completes, plus the transaction and the chosen procedure ID.
            await Navigation.PushAsync(
                new ETransEmployeeList(  vm.EmployeeList, vm.magersList, vm.magers_AllEmployeeList, eTransaction, selectedeTransProcedure));
            Analytics.TrackEvent("ETransDetails-View-DoETransTransfer");
            LoadingPopUp.IsVisible = false;
        }
    }
}
