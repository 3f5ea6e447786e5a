/*
 * Backs the page for a single employee transaction. GetData loads the transaction, its attachments
 * and the list of procedures, then raises DataIsFilled so the view can draw them. The action
 * methods (DoETransKnown, DoETransReply, DoETransTransfer) store the server's reply in result and
 * pass it to handleResponse. handleResponse raises closePage and shows a confirmation on success,
 * or shows the server's message otherwise. getEmployeeList fills the employee and manager lists
 * that a transfer chooses from, and DownloadETransAttFile returns one attachment as a Base64
 * string.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PELDADOR.Models;
using System.ComponentModel;
using System.Text.RegularExpressions;

namespace CytaRex.ViewModels

{
    class ETransDetailsViewModel : BaseViewModel, INotifyPropertyChanged
    {

        public ETransaction ETransDetails { get; set; }
        public List<ETransFile> ETransFiles { get; set; }
        public delegate void FillingData();
        public delegate void ClosingPage();
        /// <summary>
        /// Raised only after all three loads in GetData succeed; since the constructor cannot await
        /// GetData, the view should bind after this fires rather than after construction.
        /// </summary>
        public event FillingData DataIsFilled;
        /// <summary>
        /// Raised by handleResponse just before the success confirmation is shown, when the server
        /// returns ResultID "1".
        /// </summary>
        public event ClosingPage closePage;
        /// <summary>
        /// The reply to the latest action; handleResponse takes the failure message from here.
        /// </summary>
        public ETransActionResult result { get; set; }
        public List<ETransProcedure> eTransProcedure { get; set; }
        /// <summary>
        /// The raw string returned by CheckETransManagers; getEmployeeList turns it into a bool
        /// with Convert.ToBoolean, so a null value counts as false.
        /// </summary>
        public string isMangerResult { get; set; }


        public List<ETransEmployee> EmployeeList { get; set; }
        public List<ETransManager> magersList { get; set; }
        public List<Mangers_AllEmployee> magers_AllEmployeeList { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        public string AttachmentBase64Binary { get; set; }
        public string note { get; set; }

        public ETransDetailsViewModel()
        {

        }

        /// <summary>
        /// Starts GetData without awaiting it, so construction returns while the loads are still
        /// running.
        /// </summary>
        public ETransDetailsViewModel(string DEPT_CODE, string U_YEAR, string U_NO, string TRANS_NO, string TABLENAME, string DEPT_CODE1)
        {
            GetData(DEPT_CODE, U_YEAR, U_NO, TRANS_NO, TABLENAME, DEPT_CODE1);
        }

        public async void GetData(string DEPT_CODE, string U_YEAR, string U_NO, string TRANS_NO, string TABLENAME, string DEPT_CODE1)
        {
            IsLoading = true;
            try
            {
                // The details request is keyed by DEPT_CODE, but the attachments request on the
                // next line uses DEPT_CODE1 instead.
                ETransDetails = await EmployeeServiceHelper.sharedHelper().GetETransDetails(DEPT_CODE, U_YEAR, U_NO, TRANS_NO, TABLENAME);
                ETransFiles = await EmployeeServiceHelper.sharedHelper().GetETransAttachments(DEPT_CODE1, U_YEAR, U_NO, TRANS_NO, TABLENAME);
                eTransProcedure = await EmployeeServiceHelper.sharedHelper().GetETransProcedures();
                // Collapses every run of whitespace to one space and trims the ends, so "  Scan \t
                // 01 " becomes "Scan 01".
                foreach (var doc in ETransFiles)
                {
                    doc.ATTCH_NAME = Regex.Replace(doc.ATTCH_NAME, @"\s+", " ").Trim();
                }
            }
            catch (Exception)
            {
                // If any of the three awaits throws, loading is cleared and the method returns
                // without raising DataIsFilled, so the view gets no completion signal.
                IsLoading = false;
                return;
            }
            IsLoading = false;
            DataIsFilled.Invoke();
        }

        public async void DoETransKnown(string U_NO, string TRANS_NO, string U_YEAR, string TABLENAME)
        {
            IsLoading = true;
            result = await EmployeeServiceHelper.sharedHelper().DoETransKnown(U_NO, TRANS_NO, U_YEAR, TABLENAME);
            // handleResponse reads ResultMessage from the result property, which was set on the
            // line above, so the two stay in step.
            handleResponse(result);
            IsLoading = false;
        }


        /// <summary>
        /// Unlike DoETransKnown, this method raises IsLoading changes itself, before the call and
        /// after handleResponse, and it returns a Task the caller can await.
        /// </summary>
        public async Task DoETransReply(string U_NO, string TRANS_NO, string U_YEAR, string TABLENAME, string Procedure_ID, string DEPT_CODE, string note11)
        {
            IsLoading = true;
            PropertyChanged.Invoke(this, new PropertyChangedEventArgs("IsLoading"));
            result = await EmployeeServiceHelper.sharedHelper().DoETransReply(U_NO, TRANS_NO, U_YEAR, TABLENAME, Procedure_ID, DEPT_CODE, note11);
            handleResponse(result);
            IsLoading = false;
            PropertyChanged.Invoke(this, new PropertyChangedEventArgs("IsLoading"));
        }

        /// <summary>
        /// Works the same way as DoETransReply, but also sends the array of selected employee
        /// numbers along with the notes.
        /// </summary>
        public async Task DoETransTransfer(string U_NO, string TRANS_NO, string U_YEAR, string TABLENAME, string Procedure_ID, string DEPT_CODE, string[] EMP_NO, string notes)
        {
            IsLoading = true;
            PropertyChanged.Invoke(this, new PropertyChangedEventArgs("IsLoading"));
            result = await EmployeeServiceHelper.sharedHelper().DoETransTransfer(U_NO, TRANS_NO, U_YEAR, TABLENAME, Procedure_ID, DEPT_CODE, EMP_NO, notes);
            handleResponse(result);
            IsLoading = false;
            PropertyChanged.Invoke(this, new PropertyChangedEventArgs("IsLoading"));
        }

        public async Task getEmployeeList(string DEPT_CODE1, string SECT_CODE1)
        {
            IsLoading = true;
            // Employee names are normalised the same way as the attachment names in GetData.
            EmployeeList = await EmployeeServiceHelper.sharedHelper().GetETransEmployees(DEPT_CODE1, SECT_CODE1);
            foreach (var emp in EmployeeList)
            {
                emp.FULLNAME = Regex.Replace(emp.FULLNAME, @"\s+", " ").Trim();
            }
            // Convert.ToBoolean accepts "True" or "False" in any letter case; if the check says
            // false, magersList is not reloaded and keeps any earlier value.
            isMangerResult = await EmployeeServiceHelper.sharedHelper().CheckETransManagers(DEPT_CODE1);
            if (Convert.ToBoolean(isMangerResult))
            {
                magersList = await EmployeeServiceHelper.sharedHelper().GetETransManagers(DEPT_CODE1);
                foreach (var manager in magersList)
                {
                    manager.Employee_Name = Regex.Replace(manager.Employee_Name, @"\s+", " ").Trim();
                }
            }
            // The managers-and-colleagues list is fetched whether or not the department has
            // managers.
            magers_AllEmployeeList = await EmployeeServiceHelper.sharedHelper().GetManagers_Collegues(DEPT_CODE1);
            IsLoading = false;
        }

        /// <summary>
        /// Caches the Base64 string in AttachmentBase64Binary as well as returning it.
        /// </summary>
        public async Task<string> DownloadETransAttFile(string ATTCH_ID, string ATTCH_VERSION, string ATTCH_KND)
        {
            IsLoading = true;
            AttachmentBase64Binary = await EmployeeServiceHelper.sharedHelper().DownloadETransAttFile(ATTCH_ID, ATTCH_VERSION, ATTCH_KND);
            IsLoading = false;
            return AttachmentBase64Binary;
        }

        /// <summary>
        /// Null-checked raise of PropertyChanged for a given property name.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Success means ResultID equal to "1". Any exception raised while closing the page or
        /// showing the message is caught and dropped here.
        /// </summary>
        protected void handleResponse(ETransActionResult response)
        {
            try
            {
                if (response.ResultID == "1")
                {
                    closePage.Invoke();
                    Showresponse(Localization.Employee.LocalETransDetails.AlertComfirmation);

                }
                else
                {
                    Showresponse(result.ResultMessage);
                }
            }
            catch (Exception)
            {

            }
        }
    }
}
