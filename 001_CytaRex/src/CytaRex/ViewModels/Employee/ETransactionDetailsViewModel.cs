/*
 * Loads one electronic transaction's details, attachment list and procedure options, and drives
 * the three actions a user can take on it: mark it known, reply, or transfer it to colleagues. The
 * constructor starts GetData without waiting for it. The bound properties fill in as each service
 * call returns, and their setters raise the change notifications. Reply and transfer push further
 * pages that carry the details and the selected procedure ID. DoETransKnown, DoETransReply and
 * DoETransTransfer send the actions to the service, and each response handler shows an alert and
 * pops a fixed number of Shell pages. Attachments arrive as base64, are written under the
 * documents folder and are opened with a platform viewer.
 */
using CytaRex.Models.Employee;
using CytaRex.Services.Common;
using CytaRex.Services.Employee;
using CytaRex.Views;
using CytaRex.Views.Employee;
using Newtonsoft.Json;
using Plugin.StoreReview;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using Device = Xamarin.Forms.Device;

namespace CytaRex.ViewModels.Employee
{
    class ETransactionDetailsViewModel : BaseViewModel
    {
        /// <summary>
        /// Used only to request an app review after a successful known, reply or transfer.
        /// </summary>
        private BaseView baseView = new BaseView();

        ElectronicTransactionsModel _ETransDetails;
        List<ETransFile> _ETransFiles;
        ETransActionResult _result;
        List<ETransProcedure> _eTransProcedure;
        ETransProcedure _SelectedProcedure;
        string _IsMangerResult;
        List<ETransEmployee> _EmployeeList;
        List<ETransManager> _ManagersList;
        List<Mangers_AllEmployee> _Managers_AllEmployeeList;

        public ElectronicTransactionsModel ETransDetails
        {
            get
            {
                return _ETransDetails;
            }
            set
            {
                _ETransDetails = value;
                // The setter derives Comment: a non-empty server COMMENT is shown as it is, and a
                // null or empty one becomes the localized no-description label, so the bound text
                // is never blank. Comment is a plain auto-property, so its change is announced
                // only by the notification raised just below.
                if (ETransDetails.COMMENT != null && ETransDetails.COMMENT != "")
                {
                    Comment = _ETransDetails.COMMENT;
                }
                else
                {
                    Comment = Localization.Employee.LocalETransDetails.LBLNoDescription;
                }
                OnPropertyChanged(nameof(ETransDetails));
                OnPropertyChanged(nameof(Comment));
            }
        }

        public string Comment { get; set; }


        public List<ETransFile> ETransFiles
        {
            get
            {
                return _ETransFiles;
            }
            set
            {
                try
                {
                    _ETransFiles = value;
                    // Each attachment name's whitespace runs, including tabs and line breaks,
                    // collapse to one space and the ends are trimmed, for example "  Scan\n
                    // 01.pdf " becomes "Scan 01.pdf". The names are edited in place on the list's
                    // items. A null list or a null name throws, and the handler below catches it.
                    ETransFiles.ForEach(f =>
                    {
                        f.ATTCH_NAME = Regex.Replace(f.ATTCH_NAME, @"\s+", " ").Trim();
                    });
                    // The list height is 47 per row, so three files give 141. An empty list still
                    // keeps 47, the height of a single row.
                    if (ETransFiles.Count == 0)
                    {
                        ListViewHeight = 47;
                    }
                    else
                    {
                        IsAttachmentsEmpty = false;
                        ListViewHeight = ETransFiles.Count * 47;
                    }
                    OnPropertyChanged(nameof(ListViewHeight));
                    OnPropertyChanged(nameof(ETransFiles));
                }
                catch (Exception ex)
                {
                    ExceptionHandler.ExcCatch(ex);

                }
            }
        }
        public ETransFile SelectedFile { get; set; }
        public bool IsAttachmentsEmpty { get; set; }
        public int ListViewHeight { get; set; }

        public ETransActionResult result
        {
            get
            {
                return _result;
            }
            set
            {
                _result = value;
                OnPropertyChanged(nameof(result));
            }
        }

        public List<ETransProcedure> eTransProcedure
        {
            get
            {
                return _eTransProcedure;
            }
            set
            {
                _eTransProcedure = value;
                // Every new procedure list resets DefaultProcedureValue to 0, and both
                // notifications are raised so the bound view gets the list and the index together.
                DefaultProcedureValue = 0;
                OnPropertyChanged(nameof(eTransProcedure));
                OnPropertyChanged(nameof(DefaultProcedureValue));
            }
        }
        public ETransProcedure SelectedProcedure
        {
            get
            {
                return _SelectedProcedure;
            }
            set
            {
                _SelectedProcedure = value;
                OnPropertyChanged(nameof(SelectedProcedure));
            }
        }
        public int DefaultProcedureValue { get; set; }

        /// <summary>
        /// Holds the raw text returned by CheckETransManagers; GetEmployeeList reads it with
        /// Convert.ToBoolean.
        /// </summary>
        public string IsMangerResult
        {
            get
            {
                return _IsMangerResult;
            }
            set
            {
                _IsMangerResult = value;
                OnPropertyChanged(nameof(IsMangerResult));
            }
        }

        public List<ETransEmployee> EmployeeList
        {
            get
            {
                return _EmployeeList;
            }
            set
            {
                _EmployeeList = value;
                OnPropertyChanged(nameof(EmployeeList));
            }
        }

        public List<ETransManager> ManagersList
        {
            get
            {
                return _ManagersList;
            }
            set
            {
                _ManagersList = value;
                OnPropertyChanged(nameof(ManagersList));
            }
        }

        public List<Mangers_AllEmployee> Managers_AllEmployeeList
        {
            get
            {
                return _Managers_AllEmployeeList;
            }
            set
            {
                _Managers_AllEmployeeList = value;
                OnPropertyChanged(nameof(Managers_AllEmployeeList));
            }
        }

        public ICommand KnownBtnCommand { get; set; }
        public ICommand ReplyBtnCommand { get; set; }
        public ICommand TransferBtnCommand { get; set; }
        public ICommand SelectedAttachmentCommand { get; set; }

        //Event + Delegate 
        public delegate void ClosingPage();
        public event ClosingPage closePage;

        /// <summary>
        /// Leaves every list, detail and command null; only the other constructor loads data and
        /// wires the commands.
        /// </summary>
        public ETransactionDetailsViewModel()
        {

        }

        public ETransactionDetailsViewModel(ElectronicTransactionsModel ETransaction)
        {
            // GetData is async void, so it returns at its first await, and the commands below are
            // assigned before any data arrives.
            GetData(ETransaction);


            KnownBtnCommand = new Command(KnownCommand);
            ReplyBtnCommand = new Command(ReplyCommand);
            TransferBtnCommand = new Command(TransferCommand);
            // The async lambda adapts the Task-returning LoadAndDisplayPFD to Command's Action
            // overload.
            SelectedAttachmentCommand = new Command(async () => await LoadAndDisplayPFD());
        }

        public void KnownCommand()
        {
            //معلومات
            DoETransKnown();
        }

        /// <summary>
        /// Passes the loaded details and the ID of the procedure currently selected in the picker
        /// to the notes page; the third argument is passed as null.
        /// </summary>
        public async void ReplyCommand()
        {
            try
            {
                //للرد
                await Shell.Current.Navigation.PushAsync(new ETransactionAddNotesView(ETransDetails, SelectedProcedure.Procedure_ID, null));
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        public async void TransferCommand()
        {
            //تحويل
            try
            {
                // GetEmployeeList rethrows its failures after logging them. On any load error the
                // push below is skipped, and the exception is handled a second time here.
                await GetEmployeeList(ETransDetails.DEPT_CODE1, ETransDetails.SECT_CODE1);
                // The lists are passed as they stand after loading. When the department reports no
                // managers, ManagersList keeps its previous value, which is null on the first
                // transfer.
                await Shell.Current.Navigation.PushAsync(new ETransactionEmployeesListView(ETransDetails, EmployeeList, ManagersList, Managers_AllEmployeeList, SelectedProcedure.Procedure_ID));

            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        public async void GetData(ElectronicTransactionsModel ETransaction)
        {

            try
            {
                IsLoading = true;

                // The three service calls run one after another. The details request uses the
                // passed transaction's DEPT_CODE, while the attachments request uses its
                // DEPT_CODE1. The ETransFiles and eTransProcedure setters do the name cleanup, the
                // height and the default index as each result lands.
                ETransDetails = await EmployeeServ.sharedHelper().GetETransDetails(ETransaction.DEPT_CODE, ETransaction.U_YEAR, ETransaction.U_NO, ETransaction.TRANS_NO, ETransaction.TABLENAME);

                ETransFiles = await EmployeeServ.sharedHelper().GetETransAttachments(ETransaction.DEPT_CODE1, ETransaction.U_YEAR, ETransaction.U_NO, ETransaction.TRANS_NO, ETransaction.TABLENAME);

                eTransProcedure = await EmployeeServ.sharedHelper().GetETransProcedures();
                // IsLoading is reset here on success and in the handler below on failure.
                IsLoading = false;

            }

            catch (Exception ex)
            {
                IsLoading = false;
                ExceptionHandler.ExcCatch(ex);
            }


        }

        protected async void handleResponseTransfer(ETransActionResult response)
        {
            try
            {

                // ResultID is compared with the string "1"; any other value counts as failure.
                // Both branches pop three Shell levels with "../../..", so both outcomes return to
                // the same page. Only success also requests an app review.
                if (response.ResultID == "1")
                {
                    await Application.Current.MainPage.DisplayAlert("", "تم تحويل المعاملة بنجاح", "Ok");
                    baseView.RequestAppReview();
                    await Shell.Current.GoToAsync("../../..");
                }
                else
                {
                    await Application.Current.MainPage.DisplayAlert("Error", "لم يتم تحويل المعاملة", "Ok");
                    await Shell.Current.GoToAsync("../../..");
                }

            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }

        }

        protected async void handleResponseDoETransKnown(ETransActionResult response)
        {
            try
            {
                // Known is confirmed from this details page itself, so ".." pops only one level.
                if (response.ResultID == "1")
                {
                    await Application.Current.MainPage.DisplayAlert("", "تم التنفيذ", "Ok");
                    baseView.RequestAppReview();
                    await Shell.Current.GoToAsync("..");

                }
                else
                {
                    await Application.Current.MainPage.DisplayAlert("Error", "خطأ في التنفيذ", "Ok");
                    await Shell.Current.GoToAsync("..");
                }

            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }

        }

        protected async void handleResponseDoETransReply(ETransActionResult response)
        {
            try
            {
                // Pops two levels with "../..", compared with three for transfer and one for
                // known.
                if (response.ResultID == "1")
                {
                    await Application.Current.MainPage.DisplayAlert("", "تم التنفيذ", "Ok");
                    baseView.RequestAppReview();
                    await Shell.Current.GoToAsync("../..");

                }
                else
                {
                    await Application.Current.MainPage.DisplayAlert("Error", "خطأ في التنفيذ", "Ok");
                    await Shell.Current.GoToAsync("../..");
                }

            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }

        }

        /// <summary>
        /// Fills EmployeeList, IsMangerResult, ManagersList and Managers_AllEmployeeList for one
        /// department and section. Unlike the other loaders here, it rethrows after logging, so a
        /// caller that awaits it stops on failure.
        /// </summary>
        public async Task GetEmployeeList(string DEPT_CODE1, string SECT_CODE1)
        {
            try
            {
                IsLoading = true;

                EmployeeList = await EmployeeServ.sharedHelper().GetETransEmployees(DEPT_CODE1, SECT_CODE1);

                foreach (var item in EmployeeList)
                {
                    // Employee names get the same whitespace collapse and trim as attachment
                    // names.
                    item.FULLNAME = Regex.Replace(item.FULLNAME, @"\s+", " ").Trim();
                }

                IsMangerResult = await EmployeeServ.sharedHelper().CheckETransManagers(DEPT_CODE1);

                // Convert.ToBoolean accepts "True" or "False" in any letter case and returns false
                // for null. Any other text, such as "1", throws a FormatException, which the catch
                // below logs and rethrows.
                if (Convert.ToBoolean(IsMangerResult))
                {
                    ManagersList = await EmployeeServ.sharedHelper().GetETransManagers(DEPT_CODE1);

                    foreach (var item in ManagersList)
                    {
                        item.Employee_Name = Regex.Replace(item.Employee_Name, @"\s+", " ").Trim();
                    }
                }

                // This list is fetched for every department, whatever the manager check returned.
                Managers_AllEmployeeList = await EmployeeServ.sharedHelper().GetManagers_Collegues(DEPT_CODE1);

                IsLoading = false;

            }
            catch (Exception ex)
            {
                IsLoading = false;
                ExceptionHandler.ExcCatch(ex);
                throw;
            }

        }

        public async Task LoadAndDisplayPFD()
        {
            // The analytics event is sent on every tap, including taps with no file selected.
            Microsoft.AppCenter.Analytics.Analytics.TrackEvent("ETransDetails-View-LoadPDF");

            // DownloadPdfFileAsync reads SelectedFile without checking it, so this return keeps it
            // from running with no selection.
            if (SelectedFile == null)
                return;

            try
            {
                // The download runs inside the try block, so its failures reach this handler.
                string localFileName = await DownloadPdfFileAsync();

                // A null path means the name was refused or the write failed; nothing is opened
                // then.
                if (localFileName != null)
                {
                    if (DeviceInfo.Platform == DevicePlatform.iOS)
                    {
                        // On iOS, a name containing ".pdf" goes to the IViewPDF dependency
                        // service. The check is case-sensitive, so "SCAN.PDF" and every other file
                        // use Launcher.OpenAsync, which is also the only route on other platforms.
                        if (localFileName.Contains(".pdf"))
                        {
                            await DependencyService.Get<Interfaces.IViewPDF>().ViewPDF(localFileName);

                        }
                        else
                        {
                            await Launcher.OpenAsync(new OpenFileRequest
                            {
                                File = new ReadOnlyFile(localFileName)
                            });
                        }

                    }
                    else
                    {
                        await Launcher.OpenAsync(new OpenFileRequest
                        {
                            File = new ReadOnlyFile(localFileName)
                        });
                    }

                    // Resets the bound selection after opening, so the same attachment can be
                    // tapped again.
                    SelectedFile = null;
                    OnPropertyChanged(nameof(SelectedFile));
                    IsLoading = false;


                }
            }
            catch (Exception ex)
            {
                IsLoading = false;
                ExceptionHandler.ExcCatch(ex);


            }

        }

        /// <summary>
        /// Expects SelectedFile to be non-null. The service's base64 reply is decoded before the
        /// name is checked, so a malformed string throws a FormatException to the caller, and a
        /// refused name is only found after the download.
        /// </summary>
        public async Task<string> DownloadPdfFileAsync()
        {
            IsLoading = true;

            string filepath;

            byte[] bytes = Convert.FromBase64String(await EmployeeServ.sharedHelper().DownloadETransAttFile(SelectedFile.ATTCH_ID, SelectedFile.ATTCH_VERSION, SelectedFile.ATTCH_KND));

            // Path.GetFileName drops any directory part of ATTCH_NAME, for example "docs/a/b.pdf"
            // becomes "b.pdf", so the file is written directly in the documents folder. An empty
            // name, "." and ".." are refused because they name no file.
            string Filename = Path.GetFileName(SelectedFile.ATTCH_NAME);

            if (string.IsNullOrEmpty(Filename) || Filename == "." || Filename == "..")
            {
                IsLoading = false;
                return null;
            }

            string fileLocation = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), Filename);

            // An existing file with the same name is replaced by the newly downloaded bytes.
            if (File.Exists(fileLocation))
            {
                File.Delete(fileLocation);
            }

            try
            {
                // A write error is logged and reported as a null path instead of being thrown.
                File.WriteAllBytes(fileLocation, bytes);

                filepath = fileLocation;

            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                filepath = null;
            }

            return filepath;
        }

        public async void DoETransKnown()
        {
            try
            {
                // Nothing is sent unless the user answers yes in the localized confirmation
                // dialog.
                if (await Application.Current.MainPage.DisplayAlert(Localization.Employee.LocalETransDetails.LBLSure, Localization.Employee.LocalETransDetails.LBLQuesion, Localization.Employee.LocalETransDetails.LBLYes, Localization.Employee.LocalETransDetails.LBLNo))
                {
                    IsLoading = true;

                    Microsoft.AppCenter.Analytics.Analytics.TrackEvent("ETransDetails-DoETransKnown-Action");

                    result = await EmployeeServ.sharedHelper().DoETransKnown(ETransDetails.U_NO, ETransDetails.TRANS_NO, ETransDetails.U_YEAR, ETransDetails.TABLENAME);
                    // handleResponseDoETransKnown is async void and is not awaited. IsLoading is
                    // cleared as soon as the handler reaches its first await, while its alert may
                    // still be open.
                    handleResponseDoETransKnown(result);
                    IsLoading = false;
                }

            }
            catch (Exception ex)
            {

                ExceptionHandler.ExcCatch(ex);

            }

        }

        /// <summary>
        /// Sends a reply with the caller's notes, procedure and department. Failures are logged and
        /// not rethrown, so an awaiting caller sees the task complete normally.
        /// </summary>
        public async Task DoETransReply(string U_NO, string TRANS_NO, string U_YEAR, string TABLENAME, string Procedure_ID, string DEPT_CODE, string notes)
        {
            try
            {


                IsLoading = true;

                Microsoft.AppCenter.Analytics.Analytics.TrackEvent("ETransDetails-DoETransReply-Action");

                result = await EmployeeServ.sharedHelper().DoETransReply(U_NO, TRANS_NO, U_YEAR, TABLENAME, Procedure_ID, DEPT_CODE, notes);
                handleResponseDoETransReply(result);
                IsLoading = false;



            }
            catch (Exception ex)
            {


                ExceptionHandler.ExcCatch(ex);

            }

        }

        public async Task DoETransTransfer(string U_NO, string TRANS_NO, string U_YEAR, string TABLENAME, string Procedure_ID, string DEPT_CODE, List<string> TransferTo, string notes)
        {
            try
            {


                IsLoading = true;

                // The chosen recipient codes go to the service as an array. A null TransferTo
                // throws here, and the handler logs it.
                string[] CodesString = TransferTo.ToArray();

                Microsoft.AppCenter.Analytics.Analytics.TrackEvent("ETransDetails-DoETransTransfer-Action");

                result = await EmployeeServ.sharedHelper().DoETransTransfer(U_NO, TRANS_NO, U_YEAR, TABLENAME, Procedure_ID, DEPT_CODE, CodesString, notes);
                handleResponseTransfer(result);
                IsLoading = false;

            }
            catch (Exception ex)
            {

                ExceptionHandler.ExcCatch(ex);

            }

        }

    }
}
